/*
 * Handles admin writes for widgets placed on UI pages: it adds a widget to a page, edits its
 * placement, switches it on or off and stores its settings string. Create loads the parent page
 * first and copies the page's application and id onto the widget, so the widget's application
 * follows its page and not the request. Each action ends with CommitAsync on the unit of work,
 * which shares the scoped LayoutViewDbContext with the repository. Permissions use the
 * layoutview/page key, the same one as the page controller.
 */
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Sysato.AspNetCore;
using Sysato.AspNetCore.Authorization;
using Sysato.AspNetCore.WebConsole;
using Sysato.AspNetCore.WebConsole.DynamicForm;
using Sysato.AspNetCore.WebConsole.DynamicForm.Controls;
using Sysato.Module.LayoutView.Domain;
using Sysato.Module.LayoutView.WebConsole.DataOptions;
using Sysato.Resources;
using Microsoft.AspNetCore.Mvc;
using Moonlit.Data;

namespace Sysato.Module.LayoutView.WebConsole.Controllers
{
    [SysatoAuthorize("layoutview/page")]
    [WebConsoleController]
    [ApiController]
    public class UiPageWidgetController : ControllerBase
    {
        private readonly ILayoutViewRepository _uiPageWidgetRepo;
        private readonly IUnitOfWork _uow;

        public UiPageWidgetController(ILayoutViewRepository uiPageWidgetRepo, IUnitOfWork uow)
        {
            _uiPageWidgetRepo = uiPageWidgetRepo;
            _uow = uow;
        }

        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public virtual async Task Edit(long id, UiPageWidgetCreateOrUpdateInput req)
        {
            // Edit changes only placement and the flag; PageId, ApplicationId and WidgetSettings
            // keep their stored values.
            var item = _uiPageWidgetRepo.Query<Domain.UiPageWidget>().ById(id);
            item.WidgetName = req.WidgetName;
            item.Area = req.Area;
            // SortIndex is int? with Required, so, unlike the page form, a missing sort order is
            // rejected before this Value is read.
            item.SortIndex = req.SortIndex.Value;
            item.IsEnabled = req.IsEnabled;
            await _uow.CommitAsync();
        }

        /// <summary>
        /// The route value here is the parent page's id, not a widget id.
        /// </summary>
        [Route("{pageId}")]
        [SysatoActionAuthorize("manage")]
        public virtual async Task Create(long pageId, UiPageWidgetCreateOrUpdateInput req)
        {
            // The page is loaded so the new widget can take its ApplicationId; the widget form has
            // no application field.
            var page = _uiPageWidgetRepo.Query<Domain.UiPage>().ById(pageId);

            _uiPageWidgetRepo.Add(new UiPageWidget()
            {
                ApplicationId = page.ApplicationId,
                PageId = page.Id,
                WidgetName = req.WidgetName,
                Area = req.Area,
                SortIndex = req.SortIndex.Value,
                IsEnabled = req.IsEnabled
            });
            await _uow.CommitAsync();
        }

        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public async Task Enable(long id)
        {
            var item = _uiPageWidgetRepo.Query<Domain.UiPageWidget>().ById(id);
            item.IsEnabled = true;
            await _uow.CommitAsync();
        }

        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public async Task Disable(long id)
        {
            var item = _uiPageWidgetRepo.Query<Domain.UiPageWidget>().ById(id);
            item.IsEnabled = false;
            await _uow.CommitAsync();
        }


        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public virtual async Task Setting(long id, CorePageWidgetSettingInput req)
        {
            // The posted string replaces WidgetSettings as a whole and is stored as given,
            // including null.
            var item = _uiPageWidgetRepo.Query<Domain.UiPageWidget>().ById(id);
            item.WidgetSettings = req.Setting;
            await _uow.CommitAsync();
        }


        /// <summary>
        /// This carries no DynamicForm or validation attributes, so any Setting value, including a
        /// missing one, reaches the action.
        /// </summary>
        public class CorePageWidgetSettingInput
        {
            public string Setting { get; set; }
        }


        [DynamicForm(Name = "UiPageWidgetCreateOrUpdateInput")]
        public class UiPageWidgetCreateOrUpdateInput
        {
            /// <summary>
            /// A string, matching UiWidgetDataOption, which uses each widget's Name as the option
            /// value.
            /// </summary>
            [Display(Name = "控件名称")]
            [SelectList("UiWidgetDataOption")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            public string WidgetName { get; set; }

            /// <summary>
            /// Free text; Required rejects empty or whitespace-only values.
            /// </summary>
            [Display(Name = "区域")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            public string Area { get; set; }


            [Display(Name = "排序")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            public int? SortIndex { get; set; }


            [Display(Name = "启用")]
            public bool IsEnabled { get; set; }
        }
    }
}
