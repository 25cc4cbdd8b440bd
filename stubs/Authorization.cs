// Stand-in for the framework's Sysato.AspNetCore.Authorization: permission checks by claim.
using System;
using System.Reflection;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Controllers;
using Microsoft.AspNetCore.Mvc.Filters;

namespace Sysato.AspNetCore.Authorization
{
    /// <summary>
    /// Names the resource whose permissions guard the controller's actions.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class SysatoAuthorizeAttribute : Attribute
    {
        public SysatoAuthorizeAttribute(string resource)
        {
            Resource = resource;
        }

        public string Resource { get; }
    }

    /// <summary>
    /// Lets the action run only for a user holding the "permission" claim "resource/action";
    /// anyone else gets 403.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SysatoActionAuthorizeAttribute : Attribute, IAuthorizationFilter
    {
        private readonly string _action;

        public SysatoActionAuthorizeAttribute(string action)
        {
            _action = action;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            var resource = ((ControllerActionDescriptor)context.ActionDescriptor).ControllerTypeInfo
                .GetCustomAttribute<SysatoAuthorizeAttribute>().Resource;
            if (!context.HttpContext.User.HasClaim("permission", resource + "/" + _action))
            {
                context.Result = new StatusCodeResult(StatusCodes.Status403Forbidden);
            }
        }
    }
}
