// Stand-in for the Ajax.NET library, which no package registry serves: it lets page script call a
// page's [AjaxMethod] methods as AjxMthd.Method(arg1, ..., callback), the callback getting
// { value, error }.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

namespace Ajax
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public AjaxMethodAttribute() { }
        /// <summary>
        /// The requirement is ignored here: AjaxHandler always takes the session, while Ajax.NET
        /// gives a method session access only as this value asks.
        /// </summary>
        public AjaxMethodAttribute(HttpSessionStateRequirement requirement) { }
    }

    public static class Utility
    {
        internal static readonly ConcurrentDictionary<string, Type> Types = new ConcurrentDictionary<string, Type>();

        /// <summary>Remembers the type and puts the client proxy AjxMthd for its Ajax methods on the page.</summary>
        public static void RegisterTypeForAjax(Type type)
        {
            Types[type.FullName] = type;
            Page page = (Page)HttpContext.Current.Handler;
            string methods = string.Join(",", type.GetMethods().Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true)).Select(m => "'" + m.Name + "'"));
            string url = VirtualPathUtility.ToAbsolute("~/ajax.axd");
            page.ClientScript.RegisterClientScriptBlock(typeof(Utility), "AjxMthd",
                "var AjxMthd={};[" + methods + "].forEach(function(m){AjxMthd[m]=function(){" +
                "var a=[].slice.call(arguments),cb=a.pop(),d={type:'" + type.FullName + "',method:m};" +
                "a.forEach(function(v,i){d['a'+i]=v;});" +
                "$.ajax({url:'" + url + "',type:'POST',data:$.param(d,true),dataType:'json'})" +
                ".done(cb).fail(function(x){cb({value:null,error:{Message:x.statusText}});});};});", true);
        }
    }

    /// <summary>Runs one [AjaxMethod] of a registered type, posted as type, method and a0, a1, ...</summary>
    public class AjaxHandler : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            string json;
            try
            {
                Type type;
                if (!Utility.Types.TryGetValue(context.Request.Form["type"] ?? "", out type))
                    throw new InvalidOperationException("Unknown type");
                MethodInfo method = type.GetMethod(context.Request.Form["method"] ?? "");
                if (method == null || !method.IsDefined(typeof(AjaxMethodAttribute), true))
                    throw new InvalidOperationException("Unknown method");
                ParameterInfo[] ps = method.GetParameters();
                object[] args = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                    args[i] = Convert(context.Request.Form.GetValues("a" + i), ps[i].ParameterType);
                json = "{\"value\":" + Json(method.Invoke(Activator.CreateInstance(type), args)) + ",\"error\":null}";
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException) ex = ex.InnerException;
                json = "{\"value\":null,\"error\":{\"Message\":" + Json(ex.Message) + ",\"Type\":" + Json(ex.GetType().FullName) + "}}";
            }
            context.Response.ContentType = "application/json";
            context.Response.Write(json);
        }

        static object Convert(string[] values, Type type)
        {
            if (type == typeof(string[]))
                return values ?? new string[0];
            string value = values == null ? null : values[0];
            if (type == typeof(string))
                return value;
            if (type == typeof(bool))
                return bool.Parse(value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only null, bool, int and double keep their JSON type; anything else, a DataTable
        /// included, goes out as its ToString text, whereas Ajax.NET serializes a DataTable as a
        /// JSON object.
        /// </summary>
        static string Json(object value)
        {
            if (value == null) return "null";
            if (value is bool) return (bool)value ? "true" : "false";
            if (value is int || value is double) return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            StringBuilder sb = new StringBuilder("\"");
            foreach (char c in value.ToString())
            {
                if (c == '"' || c == '\\') sb.Append('\\').Append(c);
                else if (c < ' ') sb.AppendFormat("\\u{0:x4}", (int)c);
                else sb.Append(c);
            }
            return sb.Append('"').ToString();
        }
    }
}
