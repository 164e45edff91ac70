/*
 * Serializable data classes for a location result, nested three levels deep. LocationModel holds
 * an address, an integer status and a Content. Content holds another address string, an
 * Address_Detail broken into city, district, province and street fields, and a Point whose X and Y
 * are kept as strings.
 */
using System;

namespace WinFrmTalk.BaiduJsonModel
{
    [Serializable]
    public class LocationModel
    {
        public string Address { get; set; }
        public int Status { get; set; }
        public Content Content { get; set; }
    }

    [Serializable]
    public class Content
    {
        public string Address { get; set; }
        public Address_Detail Address_Detail { get; set; }
        public Point Point { get; set; }

    }

    [Serializable]
    public class Address_Detail
    {
        public string City { get; set; }
        public string City_Code { get; set; }
        public string District { get; set; }
        public string Province { get; set; }
        public string Street { get; set; }
        public string Street_Number { get; set; }
    }

    [Serializable]
    public class Point
    {
        public string X { get; set; }
        public string Y { get; set; }
    }
}
