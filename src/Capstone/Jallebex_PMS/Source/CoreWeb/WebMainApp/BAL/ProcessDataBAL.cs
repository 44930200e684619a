using EVROTRA.JALLEBEX.PMS.Entities;
using System.Collections.Generic;
using System.IO;
using System.Web.Hosting;

namespace EVROTRA.JALLEBEX.PMS.BAL
{
    // Reads what the monitoring client recorded for a user.
    public class ProcessDataBAL
    {
        public List<ProcessObject> GetRecordBal(int userId)
        {
            // SELECT * maps every column of Processes, so each column needs a ProcessObject
            // property of that name.
            return Db.Query<ProcessObject>("SELECT * FROM Processes WHERE UserId = ? ORDER BY Id", userId);
        }

        // Writes the user's screenshots into ~/Images/ and returns their file names there.
        public List<ImageObject> GetImagesFromDbBal(int userId)
        {
            return Db.Query("SELECT Id, Image FROM Screenshots WHERE UserId = ? ORDER BY Id", r =>
            {
                // Files are named by row Id, so each call overwrites the same files. They are
                // written while the rows are read.
                var image = new ImageObject { FileName = r.GetInt32(0) + ".png" };
                File.WriteAllBytes(HostingEnvironment.MapPath("~/Images/" + image.FileName), (byte[])r[1]);
                return image;
            }, userId);
        }
    }
}
