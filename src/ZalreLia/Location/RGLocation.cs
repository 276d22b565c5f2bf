/*
 * Serializable location record of coordinates and address parts. ToString turns it into JSON
 * through JsonHelper, the same helper RGLocationManager uses to parse native location strings back
 * into this type.
 */
using ZalreLia.Location;
using System;

namespace ZalreLia.Location
{
    [Serializable]
    public class RGLocation
    {
        public double longitude;

        public double latitude;

        public string name;

        public string countryCode;

        public string country;

        public string postalAddress;

        public string postalCode;

        public string administrativeArea;

        public string subAdministrativeArea;

        public string locality;

        public string subLocality;

        public string throughFare;

        public string subThroughFare;

        public override string ToString()
        {
            return JsonHelper.SerializeObject(this);
        }
    }
}
