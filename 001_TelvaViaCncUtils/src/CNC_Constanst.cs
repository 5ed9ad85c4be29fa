/*
 * Defines three public static strings holding the names of parameters for CNC type, nailing and
 * build in place.
 */
using System;

namespace TelvaVia.CncUtils
{
    public static class CNC_Constanst
    {
        public static string Parameter_CNC_Type = "CNC Type";
        public static string Parameter_CNC_Nailing = "CNC Nailing";
        public static string Parameter_Build_in_Place = "Build in Place";
    }
}
