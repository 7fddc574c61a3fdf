// Stand-in for the college's sign-in, which is not part of this module: a request to
// signin.axd?DepartmentId=N&Role=Head (or any other role) puts the department and the role into
// this browser's session, as the college's login would.
using System.Web;
using System.Web.SessionState;

namespace Stubs
{
    public class SignIn : IHttpHandler, IRequiresSessionState
    {
        public bool IsReusable { get { return true; } }

        public void ProcessRequest(HttpContext context)
        {
            context.Session["DepartmentId"] = context.Request.QueryString["DepartmentId"];
            context.Session["Role"] = context.Request.QueryString["Role"];
            context.Response.ContentType = "text/plain";
            context.Response.Write("Signed in: department " + context.Session["DepartmentId"] + ", role " + context.Session["Role"]);
        }
    }
}
