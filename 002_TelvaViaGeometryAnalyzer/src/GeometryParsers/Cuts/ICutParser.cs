using System.Collections.Generic;

using TelvaVia.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using TelvaVia.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using TelvaVia.GeometryAnalyzer.Models;


namespace TelvaVia.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// Класс обработки геометрических объектов с распиловкой
    /// </summary>
    public interface ICutParser
    {
        /// <summary>
        /// Получение распиловки
        /// </summary>
        /// <returns>Распиловка элемента</returns>
        List<ICut> Calculate(IParsedElement element, CutInfo cutInfo);
    }
}
