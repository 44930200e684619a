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
            return Db.Query("SELECT Id, ProcessId, ProcessName, ProcessTitle, UserId, StartActiveTime, EndActiveTime, keyStroke, P_Hieght, P_Width, " +
                "MouseUseCount, MouseTime, MachineName FROM Processes WHERE UserId = ? ORDER BY Id", r => new ProcessObject
                {
                    Id = r.GetInt32(0), ProcessId = r.GetInt32(1), ProcessName = r[2] as string, ProcessTitle = r[3] as string,
                    UserId = r.GetInt32(4), StartActiveTime = r.GetDateTime(5), EndActiveTime = r.GetDateTime(6), keyStroke = r.GetInt32(7),
                    P_Hieght = r.GetInt32(8), P_Width = r.GetInt32(9), MouseUseCount = r.GetInt32(10), MouseTime = r.GetInt32(11), MachineName = r[12] as string
                }, userId);
        }

        // Writes the user's screenshots into ~/Images/ and returns their file names there.
        public List<ImageObject> GetImagesFromDbBal(int userId)
        {
            return Db.Query("SELECT Id, Image FROM Screenshots WHERE UserId = ? ORDER BY Id", r =>
            {
                var image = new ImageObject { FileName = r.GetInt32(0) + ".png" };
                File.WriteAllBytes(HostingEnvironment.MapPath("~/Images/" + image.FileName), (byte[])r[1]);
                return image;
            }, userId);
        }
    }
}
