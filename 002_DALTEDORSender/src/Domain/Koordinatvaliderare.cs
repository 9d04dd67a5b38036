/*
 * Checks that a file's coordinate pair is present and falls within fixed latitude and longitude
 * ranges, with separate checks for stamkoordinat files (pri, hpr) and avläggskoordinat files (prl,
 * fpr).
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Globalization;


namespace DALTEDOR.Sender.Domain
{
    public class Koordinatvaliderare
    {

        private string _ext;
        Koordinater _koordinater;

        public Koordinatvaliderare(string filtyp, Koordinater koordinater)
        {
            // Lowercased here, so callers may pass the extension in any case.
            _ext = filtyp.ToLower();
            _koordinater = koordinater;
        }
        public bool StamkoordinatOK()
        {
            // Other file types, and a pair with ParentExists false, count as OK.
            if (_ext != "pri" && _ext != "hpr")
                return true;

            if (!_koordinater.ParentExists)
                return true;

            if (!IsValidLatitude(_koordinater.Latitude))
                return false;
            if (!IsValidLongitude(_koordinater.Longitude))
                return false;

            return true;
        }

        public bool AvleggskoordinatOK()
        {
            if (_ext != "prl" && _ext != "fpr")
                return true;

            if (!_koordinater.ParentExists)
                return true;

            if (!IsValidLatitude(_koordinater.Latitude))
                return false;
            if (!IsValidLongitude(_koordinater.Longitude))
                return false;

            return true;
        }

        private bool IsValidCoordinate(string koordinat)
        {
            if (koordinat == null)
                return false;
            koordinat = koordinat.Trim();
            if (koordinat == "")
                return false;

            // These exact values, any text under two characters, and any text not starting with
            // two digits are all treated as missing.
            if ((koordinat == "-1") || (koordinat == "- 1") || (koordinat == "0"))
                return false;

            if (koordinat.Length < 2)
                return false;

            if (!Utilities.isAllCharDigit(koordinat.Substring(0, 2)))
            // Vissa filer (.fpr och .prl) innehåller plötsligt spår från Google Earth,
            // som inte tagits bort innan export.
            // Ex:  <Latitude> Vägsträckning N 63°32'15" [-62</Latitude> 
            {
                return false;
            }
            return true;
        }

        private bool IsValidLatitude(string koordinat)
        {
            if (!IsValidCoordinate(_koordinater.Latitude))
                return false;
            double decimalValue = ConvertCoordinateToDecimal(koordinat);
            // Bounds are inclusive: 54.93 to 69.06 for latitude; longitude below uses 10.81 to
            // 26.37.
            if (decimalValue >= 54.93 && decimalValue <= 69.06)
                return true;
            else
                return false;
        }

        private bool IsValidLongitude(string koordinat)
        {
            if (!IsValidCoordinate(_koordinater.Longitude))
                return false;
            double decimalValue = ConvertCoordinateToDecimal(koordinat);
            if (decimalValue >= 10.81 && decimalValue <= 26.37)
                return true;
            else
                return false;
        }

        private double ConvertCoordinateToDecimal(string koordinat)
        {
            koordinat = koordinat.Trim();
            // For pri and prl a decimal point is inserted after the first two characters, so
            // "6332150" becomes 63.3215 and passes the latitude range.
            if (_ext == "pri" || _ext == "prl")
            {
                if (koordinat.Length > 2)
                    koordinat = koordinat.Substring(0, 2) + "." + koordinat.Substring(2);
            }
            // Parsed with the invariant culture so '.' is the decimal separator whatever the
            // system locale; hpr and fpr values are parsed as written.
            return double.Parse(koordinat, CultureInfo.InvariantCulture);

        }

    }
}
