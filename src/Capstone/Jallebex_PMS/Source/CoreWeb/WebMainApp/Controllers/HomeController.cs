using EVROTRA.JALLEBEX.PMS.BAL;
using EVROTRA.JALLEBEX.PMS.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.DataVisualization.Charting;
using System.Web.UI.WebControls;
using WebMainApp.Security;
using System.Reflection;
using System.Data.Odbc;
using System.Data;
using Rotativa;
namespace WebMainApp.Controllers
{
    public class HomeController : Controller
    {
        // GET: Home
        public ActionResult Dashboard()
        {

            return View();
        }
        /// <summary>
        /// Only the account named "Admin" is treated as admin; this page and Admin each redirect
        /// the other kind of user to the other page.
        /// </summary>
        public ActionResult NormalUser()
        {
            if (SessionManager.isValidUser())
            {
                if (SessionManager.user.UName == "Admin")
                {
                    return RedirectToAction("Admin");
                }
                else
                {
                    return View();
                }
            }
            else
            {
                TempData["Errormsg"] = "Please Login ";
                return Redirect("~/Login/Login");
            }

        }
        public ActionResult Admin()
        {
            if (SessionManager.isValidUser())
            {
                if (SessionManager.user.UName == "Admin")
                {
                    return View();
                }
                else
                {
                    return RedirectToAction("NormalUser");
                }
            }
            else
            {
                TempData["ErrorLogin"] = "Please Login ";
                return Redirect("~/Login/Login");
            }

        }

        #region createCleint
        public ActionResult CreateClient()
        {
            if (checkvalidity())
            {
                return View();
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }
        #endregion


        private bool checkvalidity()
        {
            if (SessionManager.isValidUser())
            {
                return true;
            }

            TempData["ErrorLogin"] = "Please Login ";
            return false;

        }

        //for drop down menu
        public ActionResult ShowAll()
        {
            if (checkvalidity())
            {
                ProcessDataBAL b = new ProcessDataBAL();
                CmplexProcess_imgDTO p = new CmplexProcess_imgDTO();
                // Process rows and images are both limited to the current user's ID.
                p.ProcessData = b.GetRecordBal(SessionManager.user.UserID);
                p.ImgData = b.GetImagesFromDbBal(SessionManager.user.UserID);

                return View(p);
            }
            else
            {
                return Redirect("/Login/Login");
            }
        }

        //csv file of processlist

        public void listtocsv()
        {
            ProcessDataBAL data = new ProcessDataBAL();
            List<ProcessObject> mylist = data.GetRecordBal(SessionManager.user.UserID);



            PropertyInfo[] p = typeof(ProcessObject).GetProperties();

            var str = new StringBuilder();
            foreach (PropertyInfo prop in p)
            {
                if (prop.CanRead) //is a property
                {
                    str.Append(prop.Name).Append(',');
                }

            }
            // This trims the trailing comma; it needs at least one readable property, since
            // shortening an empty builder throws.
            str.Length -= 1; //removes the last comma
            str.AppendLine();
            foreach (ProcessObject o in mylist)
            {

                foreach (PropertyInfo prop in p)
                {
                    if (prop.CanRead) //is a property
                    {
                        str.Append('"').Append(Convert.ToString(prop.GetValue(o, null)).Replace("\"", "\"\"")).Append("\",");
                    }
                }


                str.Length -= 1; //removes the last comma
                str.AppendLine();
            }
            // Clearing first drops any buffered output, and ending the response keeps anything
            // from being written after the file body.
            Response.ClearContent();
            Response.AddHeader("content-disposition", "attachment;filename=ExportedProcessList.csv");
            Response.ContentType = "text/csv";
            Response.Write(str.ToString());
            Response.End();

        }

        //export to excel

        public void listtoxls()
        {
            ProcessDataBAL data = new ProcessDataBAL();
            GridView gv = new GridView();
            // The projection fixes the column set and order for this export, whatever order
            // ProcessObject's properties have.
            var cust = from d in data.GetRecordBal(SessionManager.user.UserID)
                       select new
                       {
                           d.Id,
                           d.ProcessId,
                           d.ProcessName,
                           d.ProcessTitle,
                           d.UserId,
                           d.StartActiveTime,
                           d.EndActiveTime,
                           d.keyStroke,
                           d.P_Hieght,
                           d.P_Width,
                           d.MouseUseCount,
                           d.MouseTime,
                           d.MachineName

                       };

            gv.DataSource = cust;
            gv.DataBind();
            // The body is the GridView's HTML table markup, served under an .xls name and an Excel
            // content type.
            Response.ClearContent();
            Response.AddHeader("content-disposition", "attachment;filename=ExportedProcessList.xls");
            Response.ContentType = "application/excel";
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);

            gv.RenderControl(htw);

            Response.Write(sw.ToString());
            Response.End();



        }

        //exporttopdf
        public ActionResult ExportPDF()
        {
            // Rotativa renders the ShowAll action as the PDF, so that action's login check
            // applies.
            return new ActionAsPdf("ShowAll") { FileName = Server.MapPath("~/Content/ListProduct.pdf") };
        }
        public void ShowAllpdf()
        {


        }

        //method for graph for user
        public FileContentResult GetChart()
        {
            int userId = SessionManager.user.UserID;
            return File(MyChart(userId), "image/png");
        }

        /// chart for dashboard
        public byte[] MyChart(int userId)
        {
            ProcessDataBAL data = new ProcessDataBAL();
            List<ProcessObject> mylist = data.GetRecordBal(userId);
            // Each process takes two slots: an empty, unlabeled zero point at the even index, then
            // its keystroke count at the odd index. With 3 processes that makes 6 points: ("",0),
            // (P1,k1), ("",0), (P2,k2), ("",0), (P3,k3).
            int TblValCount = 2 * mylist.Count();
            int[] values = new int[TblValCount];
            string[] names = new string[TblValCount];
            int k = 0;


            for (int i = 0; i < TblValCount; i++)
            {
                if (i % 2 != 0)
                {
                    values[i] = mylist[k].keyStroke;
                    names[i] = mylist[k].ProcessName;
                    // k advances only on odd slots, so it stays within mylist.
                    k++;
                }

                else
                {
                    if (i % 2 == 0)
                    {
                        values[i] = 0;
                        names[i] = "";

                    }

                }
            }


            // The chart is 800 px wide, and the Y axis has a gridline every 20 keys.
            Chart c = new Chart { Width = 800, RenderType = RenderType.ImageTag, AntiAliasing = AntiAliasingStyles.All, TextAntiAliasingQuality = TextAntiAliasingQuality.High };

            c.ChartAreas.Add("");
            c.ChartAreas[0].AxisX.Title = "Application Name";
            c.ChartAreas[0].AxisY.Title = "No of Keys";
            c.ChartAreas[0].AxisY.Interval = 20;
            c.ChartAreas[0].AxisX.TitleFont = new Font("Arial", 12);
            c.ChartAreas[0].AxisY.TitleFont = new Font("Arial", 12);
            c.ChartAreas[0].BackColor = Color.White;





            c.Series.Add("");
            c.Series[0].ChartType = SeriesChartType.Column;



            // Points are added in slot order, so each empty point sits directly before its
            // process's column.
            for (int i = 0; i < TblValCount; i++)
            {
                c.Series[0].Points.AddXY(names[i], values[i]);


            }
            using (var ms = new MemoryStream())
            {
                c.SaveImage(ms, ChartImageFormat.Png);
                return ms.GetBuffer();
            }
        }
    }
}
