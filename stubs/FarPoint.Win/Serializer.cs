// Stand-in for the FarPoint grid's object XML, used to clone a sheet through the format of SpreadXml.
using System;
using FarPoint.Win.Spread;

namespace FarPoint.Win
{
    public static class Serializer
    {
        public static string GetObjectXml(SheetView obj, string rootName) => SpreadXml.ToXml(obj, rootName);
        public static object LoadObjectXml(Type type, string xml, string rootName) => SpreadXml.FromXml(type, xml);
    }
}
