/*
 * Downloads one fixed file over FTP with an account read from the calling program's appSettings
 * and prints its text, decoded as UTF-8, to the console. A WebException from the download is
 * printed instead of being thrown.
 */
using System;
using System.Configuration;
using System.Net;

namespace Belrivel.Update
{
    public class Update
    {
        public Update()
        {
 
        }
 
        public static void StartUpdate()
        {
            string server = "ftp://files.example";
            // The account is a setting of the program that calls this (appSettings of its .config file).
            string username = ConfigurationManager.AppSettings["UpdateUsername"];
            string password = ConfigurationManager.AppSettings["UpdatePassword"];
            string filepath = "/belrivel/search.htm";
     
            WebClient request = new WebClient();
            request.Credentials = new NetworkCredential(username, password);
 
            try {
                // Server and path are joined as plain strings, so the path must begin with a slash
                // to form a valid URL.
                byte[] newFileData = request.DownloadData (server + filepath);
                string fileString = System.Text.Encoding.UTF8.GetString (newFileData);
                Console.WriteLine (fileString);
            }
            catch (WebException ex)
            {
                Console.WriteLine(ex.ToString());
            }
        }
    }

    public class Version
    {
        public Version()
        {
            
        }
    }
}
