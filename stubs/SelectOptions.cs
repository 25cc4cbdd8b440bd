// Stand-in for the framework's Sysato.SelectOptions and Sysato.Resources.
using System.Collections.Generic;

namespace Sysato.SelectOptions
{
    /// <summary>
    /// Fills a console dropdown; args is what the form passes along.
    /// </summary>
    public interface IDataOptionProvider
    {
        List<DataOptionDto> GetData(string args);
    }

    public record DataOptionDto(object Value, string Text);
}

namespace Sysato.Resources
{
    /// <summary>
    /// Validation messages; {0} is the field's display name.
    /// </summary>
    public static class ValidationResources
    {
        public static string RequiredSelect => "请选择{0}";

        public static string RequiredInput => "请输入{0}";
    }
}
