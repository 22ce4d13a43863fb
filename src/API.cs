/*
 * Extends lists the game builds at load: one returns the game assembly's defined types plus this
 * assembly's, and the other returns the given templates with two class entries appended.
 */
using System.Collections.Generic;
using XmlUtilities;
using GameEntitySystem;
using Game;
using System.Reflection;
using TemplatesDatabase;
namespace EconomyAPI
{
    public class API
    {
        public static void t1()
        {

        }
        public static IEnumerable<TypeInfo> getMyEnumerable()
        {
            // Types from the game assembly come first, followed by this assembly's types.
            List<TypeInfo> myTypes = new List<TypeInfo>(typeof(Game.BlocksManager).Assembly.DefinedTypes);
            myTypes.AddRange(typeof(API).Assembly.DefinedTypes);
            return myTypes;
        }
        public static IEnumerable<ValuesDictionary> addMySubsystem(IEnumerable<ValuesDictionary> templates)
        {
            // Copying into a new list leaves the caller's sequence untouched; each added entry
            // carries only a Class name.
            List<ValuesDictionary> myTemplates = new List<ValuesDictionary>(templates);
            myTemplates.Add(new ValuesDictionary { { "Class", typeof(HouseBlockBehavior).FullName } });
            myTemplates.Add(new ValuesDictionary { { "Class", typeof(SubsystemLightningBlockBehavior).FullName } });
            return myTemplates;
        }
    }
}
