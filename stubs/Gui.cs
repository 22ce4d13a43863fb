// Stand-in for the host game's GUI and content: widgets built from XML layouts, the world's info,
// and content read from the Content folder beside the running assembly.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Engine.Graphics;
using Engine.Input;
using XmlUtilities;

namespace Game
{
	public class Widget
	{
		public string Name;

		public virtual void Update()
		{
		}
	}

	public class CanvasWidget : Widget
	{
		public readonly WidgetsList Children = new WidgetsList();
	}

	public class WidgetsList : List<Widget>
	{
		/// <summary>
		/// The widget of that name and type anywhere below.
		/// </summary>
		public T Find<T>(string name, bool throwOnError) where T : Widget
		{
			foreach (Widget widget in this)
			{
				T found = widget.Name == name ? widget as T : (widget as CanvasWidget)?.Children.Find<T>(name, false);
				if (found != null)
				{
					return found;
				}
			}
			if (throwOnError)
			{
				throw new InvalidOperationException("Widget " + name + " not found.");
			}
			return null;
		}
	}

	public class LabelWidget : Widget
	{
		public string Text;
	}

	public class ButtonWidget : Widget
	{
		public string Text;

		public bool IsEnabled = true;

		public bool IsClicked
		{
			get
			{
				return this.IsEnabled && Touch.Pressed == this;
			}
		}
	}

	public static class WidgetsManager
	{
		/// <summary>
		/// Each element below node becomes a child widget of parent: the element's name is the
		/// widget's class and its attribute Name the widget's name.
		/// </summary>
		public static void LoadWidgetContents(Widget eventsTarget, CanvasWidget parent, XElement node)
		{
			foreach (XElement element in node.Elements())
			{
				Widget widget = (Widget)Activator.CreateInstance(Type.GetType("Game." + element.Name.LocalName));
				widget.Name = XmlUtils.GetAttributeValue(element, "Name");
				parent.Children.Add(widget);
				if (widget is CanvasWidget canvas)
				{
					LoadWidgetContents(eventsTarget, canvas, element);
				}
			}
		}

		/// <summary>
		/// One frame of a widget: it sees the press made since the last frame, which then ends.
		/// </summary>
		public static void Update(Widget widget)
		{
			widget.Update();
			Touch.Pressed = null;
		}
	}

	public class WorldInfo
	{
		public int Level;

		public int Exp;

		public int Attribute;

		public int SpeedLevel;

		public int JumpLevel;

		public int ResilienceLevel;

		public int RecoverLevel;

		public int DodgeLevel;

		public int MakeMoneyLevel;

		public int AttackLevel;

		public int CritLevel;

		public int StrikeBackLevel;

		public int BeatBackLevel;
	}

	public static class ContentManager
	{
		/// <summary>
		/// A string from name.txt or an XElement from name.xml in the Content folder beside the
		/// running assembly; a Model is a blank placeholder named after the file.
		/// </summary>
		public static T Get<T>(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Content", name);
			if (typeof(T) == typeof(Model))
			{
				return (T)(object)new Model(Path.GetFileName(name));
			}
			if (typeof(T) == typeof(XElement))
			{
				return (T)(object)XElement.Load(path + ".xml");
			}
			return (T)(object)File.ReadAllText(path + ".txt");
		}
	}
}
