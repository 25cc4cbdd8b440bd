namespace Sysato.Module.LayoutView.WebConsole {
    /// <summary>
    /// Represents entity for application menu.
    /// </summary>
    /// <remarks>
    /// As we will need only basic information of the application, we minimize the entity.
    /// </remarks>
    /// <seealso cref="Sysato.Module.LayoutView.UiApplication"/>
    /// <param name="Id">Id</param>
    /// <param name="Name">Name</param>
    /// <param name="Title">Title</param>
    public record UiApplicationData(long Id, string Name, string Title);
}
