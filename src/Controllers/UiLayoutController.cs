/*
 * Handles admin writes for UI layouts: it creates one from a form, overwrites every editable field
 * of an existing one, and switches its enabled flag. Each action loads or adds through the layout
 * repository and then calls CommitAsync on the unit of work. Both resolve to the same scoped
 * LayoutViewDbContext, so the commit saves the change made to the loaded entity.
 * UiLayoutCreateOrUpdateInput serves both create and edit, and its validation runs before any
 * action body.
 */
using System;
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
    [SysatoAuthorize("layoutview/layout")]
    [WebConsoleController]
    [ApiController]
    public class UiLayoutController : ControllerBase
    {
        private readonly ILayoutViewRepository _uiLayoutRepo;
        private readonly IUnitOfWork _uow;

        public UiLayoutController(ILayoutViewRepository uiLayoutRepo, IUnitOfWork uow)
        {
            _uiLayoutRepo = uiLayoutRepo;
            _uow = uow;
        }

        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public virtual async Task Edit(long id, UiLayoutCreateOrUpdateInput req)
        {
            // Edit replaces ApplicationId, Title, Data, Name and IsEnabled together, so a client
            // must resend every field; an omitted IsEnabled binds as false and disables the
            // layout.
            var uiLayout = _uiLayoutRepo.Query<UiLayout>().ById(id);
            // Value cannot throw here because ApplicationId is Required, and ApiController answers
            // an invalid model with 400 before the action runs.
            uiLayout.ApplicationId = req.ApplicationId.Value;
            uiLayout.Title = req.Title;
            uiLayout.Data = req.Data;
            uiLayout.Name = req.Name;
            uiLayout.IsEnabled = req.IsEnabled;
            // Without this commit, the property changes stay only in the context and are dropped
            // when the request scope ends.
            await _uow.CommitAsync();
        }

        [SysatoActionAuthorize("manage")]
        public virtual async Task Create(UiLayoutCreateOrUpdateInput req)
        {
            _uiLayoutRepo.Add(new UiLayout()
            {
                ApplicationId = req.ApplicationId.Value,
                Title = req.Title,
                Data = req.Data,
                Name = req.Name,
                IsEnabled = req.IsEnabled
            });
            await _uow.CommitAsync();
        }

        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public async Task Enable(long id)
        {
            // Unlike Edit, Enable and Disable change only IsEnabled and leave the other fields as
            // stored.
            var item = _uiLayoutRepo.Query<UiLayout>().ById(id);
            item.IsEnabled = true;
            await _uow.CommitAsync();
        }

        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public async Task Disable(long id)
        {
            var item = _uiLayoutRepo.Query<UiLayout>().ById(id);

            item.IsEnabled = false;
            await _uow.CommitAsync();
        }


        /// <summary>
        /// Shared by Create and Edit, so both enforce the same Required rules.
        /// </summary>
        [DynamicForm(Name = "UiLayoutCreateOrUpdateInput")]
        public class UiLayoutCreateOrUpdateInput
        {
            /// <summary>
            /// The SelectList name matches the TypeAlias of AppApplicationDataOption, which lists
            /// application ids and titles. The field is nullable so that Required rejects a missing
            /// choice; a plain long would bind 0 and pass.
            /// </summary>
            [Display(Name = "应用ID")]
            [SelectList("AppApplicationDataOption")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredSelect))]
            public long? ApplicationId { get; set; }


            [Display(Name = "标题")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            public string Title { get; set; }

            [Display(Name = "布局名称")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            public string Name { get; set; }

            /// <summary>
            /// Required also rejects an empty or whitespace-only body, not just a missing one.
            /// </summary>
            [Display(Name = "布局正文")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            [TextArea(10)]
            public string Data { get; set; }

            /// <summary>
            /// Not Required, so a missing value binds as false.
            /// </summary>
            [Display(Name = "启用")]
            public bool IsEnabled { get; set; }
        }
    }
}
