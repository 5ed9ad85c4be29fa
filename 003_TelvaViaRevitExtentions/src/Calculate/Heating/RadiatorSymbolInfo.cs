/*
 * Holds a Revit FamilySymbol together with a power and a length, all set by the constructor and
 * written out as semicolon-separated key=value text.
 */
using Autodesk.Revit.DB;

namespace TelvaVia.Revit.Extentions.Calculate.Heating
{
    public class RadiatorSymbolInfo
    {
        public FamilySymbol symbol;
        public double Power;
        public double Length;

        public RadiatorSymbolInfo(FamilySymbol symbol, double Power, double Length)
        {
            this.symbol = symbol;
            this.Power = Power;
            this.Length = Length;
        }

        public override string ToString()
        {
            // Throws if symbol is null; the doubles are formatted with the current culture.
            return "symbolId=" + symbol.Id.ToString() + ";Power=" + Power.ToString()+ ";Length="+Length.ToString();
        }
    }
}
