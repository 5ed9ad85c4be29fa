using TelvaVia.GeometryAnalyzer.GeometryParsers.BeamParsers.Interfaces;
using TelvaVia.GeometryAnalyzer.GeometryParsers.CutParsing.CutTypes;
using TelvaVia.GeometryAnalyzer.Models;
using System;
using System.Collections.Generic;


namespace TelvaVia.GeometryAnalyzer.GeometryParsers.Cuts
{
    /// <summary>
    /// Класс обработки геометрических объектов с радикальной распиловкой
    /// </summary>
    public interface IChainedCutParser {
        /// <summary>
        /// Decides, from the element and its cut info, whether this link's CutParser should handle
        /// the cut; when false, handling can pass to Next.
        /// </summary>
        Func<IParsedElement, CutInfo, bool> Predicate { get; set; }
        /// <summary>
        /// Following link in the chain; null presumably ends it.
        /// </summary>
        IChainedCutParser Next { get; set; }
        ICutParser CutParser { get; set; }
        /// <summary>
        /// Получение распиловки
        /// </summary>
        /// <returns>Распиловка элемента</returns>
        List<ICut> Calculate(IParsedElement beam, CutInfo cutInfo);
    }
}
