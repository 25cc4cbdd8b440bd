// Stand-in for the framework's Sysato.AspNetCore.WebConsole: controller routes, form metadata
// for the console's form renderer (the host's, not rebuilt here) and widget discovery.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;

namespace Sysato.AspNetCore.WebConsole
{
    /// <summary>
    /// Routes the controller's actions as "[controller]/[action]".
    /// </summary>
    public class WebConsoleControllerAttribute : RouteAttribute
    {
        public WebConsoleControllerAttribute() : base("[controller]/[action]")
        {
        }
    }
}

namespace Sysato.AspNetCore.WebConsole.DynamicForm
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DynamicFormAttribute : Attribute
    {
        public string Name { get; set; }
    }
}

namespace Sysato.AspNetCore.WebConsole.DynamicForm.Controls
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SelectListAttribute : Attribute
    {
        public SelectListAttribute(string alias)
        {
            Alias = alias;
        }

        public string Alias { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int rows)
        {
            Rows = rows;
        }

        public int Rows { get; }
    }
}

namespace Sysato.AspNetCore.WebConsole.Widget
{
    public abstract class Widget
    {
        public abstract string Name { get; }

        public abstract string Title { get; }
    }

    public static class WidgetBuilder
    {
        /// <summary>
        /// One new instance of each non-abstract Widget subclass in the loaded assemblies.
        /// </summary>
        public static List<Widget> CreateAll()
        {
            var stubs = typeof(Widget).Assembly.GetName().Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == stubs))
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsSubclassOf(typeof(Widget)) && !t.IsAbstract)
                .Select(t => (Widget)Activator.CreateInstance(t)).ToList();
        }
    }
}
