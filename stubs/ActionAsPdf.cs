// Stand-in for Rotativa's ActionAsPdf (Rotativa is not served by NuGet): renders the named action of the
// same controller in this request (fetching it over HTTP would wait on the visitor's session lock)
// and turns the HTML into a PDF with wkhtmltopdf.
using System;
using System.Diagnostics;
using System.IO;
using System.Web.Mvc;

namespace Rotativa
{
    public class ActionAsPdf : ActionResult
    {
        private readonly string action;

        public ActionAsPdf(string action)
        {
            this.action = action;
        }

        public string FileName { get; set; }

        public override void ExecuteResult(ControllerContext context)
        {
            var result = (ActionResult)context.Controller.GetType().GetMethod(action, Type.EmptyTypes).Invoke(context.Controller, null);
            var viewResult = result as ViewResult;
            if (viewResult == null)
            {
                result.ExecuteResult(context);
                return;
            }
            IView view = ViewEngines.Engines.FindView(context, viewResult.ViewName == "" ? action : viewResult.ViewName, null).View;
            var html = new StringWriter();
            html.Write("<meta charset=\"utf-8\"><base href=\"{0}/\">", context.HttpContext.Request.Url.GetLeftPart(UriPartial.Authority));
            view.Render(new ViewContext(context, view, viewResult.ViewData, viewResult.TempData, html), html);

            var start = new ProcessStartInfo("wkhtmltopdf", "-q - -") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process wkhtmltopdf = Process.Start(start))
            {
                wkhtmltopdf.StandardInput.Write(html.ToString());
                wkhtmltopdf.StandardInput.Close();
                var response = context.HttpContext.Response;
                response.ContentType = "application/pdf";
                // Always sent as an attachment here, even with no FileName; Rotativa adds
                // content-disposition only when FileName is set.
                response.AddHeader("content-disposition", "attachment;filename=" + Path.GetFileName(FileName));
                wkhtmltopdf.StandardOutput.BaseStream.CopyTo(response.OutputStream);
                wkhtmltopdf.WaitForExit();
            }
        }
    }
}
