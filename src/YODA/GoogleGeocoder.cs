using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;
using SoltiLib;
using YodaLib;

namespace YODA
{
    /// <summary>A point in degrees.</summary>
    public class Coordinates
    {
        public double Latitude;
        public double Longitude;
    }

    /// <summary>
    /// Geocoding through the Google Geocoding web service (JSON answer: results[0].geometry.location).
    /// The service address is yoda.ini [GOOGLE] GEOCODER (Google's own address when empty), the API
    /// key [GOOGLE] KEY.
    /// </summary>
    public class GoogleGeocoder
    {
        const string GOOGLE_URL = "https://maps.googleapis.com/maps/api/geocode/json";

        /// <summary>The address's coordinates, or null when the service gives none.</summary>
        public Coordinates Geocode(string Address)
        {
            string Url = CConfig.GetValue("GOOGLE", "GEOCODER");
            if (!Tools.IsValidString(Url)) Url = GOOGLE_URL;
            Url += "?address=" + Uri.EscapeDataString(Address);
            string Key = CConfig.GetValue("GOOGLE", "KEY");
            if (Tools.IsValidString(Key)) Url += "&key=" + Uri.EscapeDataString(Key);
            try
            {
                WebClient Client = new WebClient();
                Client.Encoding = Encoding.UTF8;
                Dictionary<string, object> Answer =
                    (Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(Client.DownloadString(Url));
                if ((string)Answer["status"] != "OK") return null;
                object[] Results = (object[])Answer["results"];
                if (Results.Length == 0) return null;
                Dictionary<string, object> Geometry = (Dictionary<string, object>)((Dictionary<string, object>)Results[0])["geometry"];
                Dictionary<string, object> Location = (Dictionary<string, object>)Geometry["location"];
                Coordinates Coord = new Coordinates();
                Coord.Latitude = Convert.ToDouble(Location["lat"], CultureInfo.InvariantCulture);
                Coord.Longitude = Convert.ToDouble(Location["lng"], CultureInfo.InvariantCulture);
                return Coord;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
