// Stand-in for the host game's entity system (GameEntitySystem): a project of subsystems and of
// entities made of components, all built from templates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TemplatesDatabase;

namespace GameEntitySystem
{
	public class Project
	{
		public readonly List<Subsystem> Subsystems = new List<Subsystem>();

		public readonly List<Entity> Entities = new List<Entity>();

		/// <summary>
		/// All subsystems are created from their templates first, then each is loaded.
		/// </summary>
		public Project(IEnumerable<ValuesDictionary> subsystemTemplates)
		{
			List<ValuesDictionary> templates = subsystemTemplates.ToList();
			this.Subsystems.AddRange(Create<Subsystem>(templates));
			this.Subsystems.ForEach(subsystem => subsystem.Project = this);
			for (int i = 0; i < templates.Count; i++)
			{
				this.Subsystems[i].Load(templates[i]);
			}
		}

		public Entity CreateEntity(IEnumerable<ValuesDictionary> componentTemplates)
		{
			List<ValuesDictionary> templates = componentTemplates.ToList();
			Entity entity = new Entity(this, Create<Component>(templates));
			for (int i = 0; i < templates.Count; i++)
			{
				entity.Components[i].Load(templates[i], new IdToEntityMap());
			}
			this.Entities.Add(entity);
			return entity;
		}

		public T FindSubsystem<T>(bool throwOnError) where T : class
		{
			return Find<T>(this.Subsystems, throwOnError);
		}

		internal static T Find<T>(IEnumerable items, bool throwOnError) where T : class
		{
			T found = items.OfType<T>().FirstOrDefault();
			if (found == null && throwOnError)
			{
				throw new InvalidOperationException(typeof(T).Name + " not found.");
			}
			return found;
		}

		private static List<T> Create<T>(List<ValuesDictionary> templates)
		{
			return templates.ConvertAll(template => (T)Activator.CreateInstance(AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType((string)template["Class"])).First(type => type != null)));
		}
	}

	public class Entity
	{
		public readonly Project Project;

		public readonly List<Component> Components;

		public Entity(Project project, List<Component> components)
		{
			this.Project = project;
			this.Components = components;
			this.Components.ForEach(component => component.Entity = this);
		}

		public T FindComponent<T>(bool throwOnError) where T : class
		{
			return Project.Find<T>(this.Components, throwOnError);
		}
	}

	public class IdToEntityMap
	{
	}

	public abstract class Subsystem
	{
		public Project Project { get; internal set; }

		protected internal virtual void Load(ValuesDictionary valuesDictionary)
		{
		}
	}

	public abstract class Component
	{
		public Entity Entity { get; internal set; }

		public Project Project
		{
			get
			{
				return this.Entity.Project;
			}
		}

		protected internal virtual void Load(ValuesDictionary valuesDictionary, IdToEntityMap idToEntityMap)
		{
		}
	}
}
