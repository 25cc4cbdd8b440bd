/*
 * Handles admin writes for UI pages, each tied to an application and to one layout, with a sort
 * position and an enabled flag. Create adds a page from the form, Edit overwrites all its editable
 * fields, and Enable and Disable set only the flag. Each action ends with CommitAsync on the unit
 * of work, which shares the repository's scoped LayoutViewDbContext. UiPageCreateOrUpdateInput is
 * validated before any action body, which is what lets the code read its nullable ids with Value.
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
    [SysatoAuthorize("layoutview/page")]
    [WebConsoleController]
    [ApiController]
    public class UiPageController : ControllerBase
    {
        private readonly ILayoutViewRepository _uiPageRepo;
        private readonly IUnitOfWork _uow;

        public UiPageController(ILayoutViewRepository uiPageRepo, IUnitOfWork uow)
        {
            _uiPageRepo = uiPageRepo;
            _uow = uow;
        }


        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public virtual async Task Edit(long id, UiPageCreateOrUpdateInput req)
        {
            // Edit copies every field, so SortIndex and IsEnabled fall back to 0 and false when
            // the request leaves them out.
            var uiPage = _uiPageRepo.Query<UiPage>().ById(id);
            uiPage.ApplicationId = req.ApplicationId.Value;
            uiPage.Title = req.Title;
            uiPage.Name = req.Name;
            // Value is reached only when LayoutId is set, because the ApiController validation
            // rejects a missing Required value first.
            uiPage.LayoutId = req.LayoutId.Value;
            uiPage.IsEnabled = req.IsEnabled;
            uiPage.SortIndex = req.SortIndex;
            await _uow.CommitAsync();
        }


        [SysatoActionAuthorize("manage")]
        public virtual async Task Create(UiPageCreateOrUpdateInput req)
        {
            // This uses the same field mapping as Edit, so a field added to the form has to be
            // copied in both places.
            _uiPageRepo.Add(new UiPage()
            {
                ApplicationId = req.ApplicationId.Value,
                Title = req.Title,
                Name = req.Name,
                LayoutId = req.LayoutId.Value,
                IsEnabled = req.IsEnabled,
                SortIndex = req.SortIndex
            });
            await _uow.CommitAsync();
        }

        
        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public async Task Enable(long id)
        {
            // Only IsEnabled changes; title, layout and sort order stay as stored.
            var item = _uiPageRepo.Query<UiPage>().ById(id);
            item.IsEnabled = true;
            await _uow.CommitAsync();
        }

        
        [Route("{id}")]
        [SysatoActionAuthorize("manage")]
        public async Task Disable(long id)
        {
            var item = _uiPageRepo.Query<UiPage>().ById(id);
            item.IsEnabled = false;
            await _uow.CommitAsync();
        }

        /// <summary>
        /// Shared by Create and Edit; only the two ids and the two strings are Required.
        /// </summary>
        [DynamicForm(Name = "UiPageCreateOrUpdateInput")]
        public class UiPageCreateOrUpdateInput
        {
            [Display(Name = "关联APP", Description = "该页面关联的 APP")]
            [SelectList("AppApplicationDataOption")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredSelect))]
            public long? ApplicationId { get; set; }


            [Display(Name = "页面标题", Description = "显示用的标题")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            public string Title { get; set; }

            [Display(Name = "页面名称", Description = "页面名称，该名称必须与前端名称对应")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredInput))]
            public string Name { get; set; }


            /// <summary>
            /// The SelectList name matches the alias of UiLayoutDataOption, which lists every
            /// stored layout's id and title, whether enabled or not.
            /// </summary>
            [Display(Name = "布局")]
            [SelectList("UiLayoutDataOption")]
            [Required(ErrorMessageResourceType = typeof(ValidationResources),
                ErrorMessageResourceName = nameof(ValidationResources.RequiredSelect))]
            public long? LayoutId { get; set; }

            /// <summary>
            /// A plain int without Required, so an absent value binds as 0 instead of failing
            /// validation; for example, three pages saved without it all share SortIndex 0.
            /// </summary>
            [Display(Name = "排序")]
            public int SortIndex { get; set; }

            [Display(Name = "启用")]
            public bool IsEnabled { get; set; }
        }
    }
}
