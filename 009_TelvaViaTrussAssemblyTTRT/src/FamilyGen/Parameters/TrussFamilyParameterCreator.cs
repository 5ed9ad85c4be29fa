/*
 * Builds the parameter set of a generated truss family: per-segment length, angle and offset
 * parameters for the top and bottom chords, plus derived parameters whose Revit formulas chain
 * those values into cumulative lengths, node heights and min or max heights. Each name is a format
 * template filled with a segment index, and CreateParametersByTemplate reuses a parameter already
 * present under that name before adding one. CreateNeededParameters creates a group's parameters
 * before it assigns their formulas. Each Assign method maps list position i back to a segment
 * index by adding a fixed start, so the lists must hold one entry per index, in order. Every
 * method swallows its own errors.
 */
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using TelvaVia.ElementUtils;

namespace TelvaVia.Truss.AssemblyTT.RT.FamilyGen.Parameters
{
    /// <summary>
    /// Адаптирован под новые параметры
    /// </summary>
    public static class TrussFamilyParameterCreator
    {
        /// <summary>
        /// Group for all derived formula parameters, given as a raw BuiltInParameterGroup value
        /// cast from an integer rather than a named member.
        /// </summary>
        private const BuiltInParameterGroup FormulaParameterGroup = (BuiltInParameterGroup)(-5000161);

        /// <summary>
        /// Зависит от количества сегментов
        /// </summary>
        public static void CreateNeededParameters(Document familyDoc, int topSegmentCount, int bottomSegmentCount)
        {
            // Lengths, angles, offsets and sums start at index 2, so with a segment count below 2
            // those ranges are empty and nothing is created for them. The helpers catch their own
            // errors, so this outer catch only ends the sequence on what escapes them, and the
            // caller gets no signal either way.
            try
            {
                //Верхний пояс

                //Длины верхнего пояса
                CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.TCH_L_Template,
                    2,
                    topSegmentCount,
                    BuiltInParameterGroup.PG_GEOMETRY,
                    ParameterType.Length);

                //Углы верхнего пояса
                CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.TCH_P_Template,
                    2,
                    topSegmentCount,
                    BuiltInParameterGroup.PG_GEOMETRY,
                    ParameterType.Angle);
                //Нижний пояс

                //Длины нижнего пояса
                CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.BCH_L_Template,
                    2,
                    bottomSegmentCount,
                    BuiltInParameterGroup.PG_GEOMETRY,
                    ParameterType.Length);
                //Углы нижнего пояса
                CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.BCH_P_Template,
                    2,
                    bottomSegmentCount,
                    BuiltInParameterGroup.PG_GEOMETRY,
                    ParameterType.Angle);
                //Смещения нижнего пояса
                CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.BCH_O_Template,
                    2,
                    bottomSegmentCount,
                    BuiltInParameterGroup.PG_GEOMETRY,
                    ParameterType.Length);

                //Формулы
                //Сумма длин верхнего пояса
                List<FamilyParameter> topSumL = CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.TCH_SUM_L_Template,
                    2,
                    topSegmentCount,
                    FormulaParameterGroup,
                    ParameterType.Length);

                //Сумма длин нижнего пояса
                List<FamilyParameter> bottomSumL = CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.BCH_SUM_L_Template,
                    2,
                    bottomSegmentCount,
                    FormulaParameterGroup,
                    ParameterType.Length);

                // Unlike the other bottom groups, these min-height parameters start at index 1,
                // one per bottom segment: with three segments they are indices 1, 2 and 3.
                List<FamilyParameter> bottomVW = CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.VW_HB_Template,
                    1,
                    bottomSegmentCount,
                    FormulaParameterGroup,
                    ParameterType.Length);

                // Each sum at index k becomes the length at index 1 plus every length up to k, so
                // with three segments the sums are lengths 1+2 and 1+2+3.
                AssignSumFormula(topSumL, TRUSS_FAMILY_GEN_PARAMETERS.TCH_L_Template, familyDoc.FamilyManager);
                AssignSumFormula(bottomSumL, TRUSS_FAMILY_GEN_PARAMETERS.BCH_L_Template, familyDoc.FamilyManager);

                // The flag picks the top-chord height model: with offsets, each segment gets its
                // own left height, right height, offset and max height, all from index 1; without
                // offsets there is one cumulative height per node, from 2 to topSegmentCount - 1.
                if (TRUSS_FAMILY_GEN_PARAMETERS.UseTopChordFormulasWithOffsets)
                {
                    //Смещения верхнего пояса
                    CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.TCH_O_Template,
                    1,
                    topSegmentCount,
                    BuiltInParameterGroup.PG_GEOMETRY,
                    ParameterType.Length);

                    List<FamilyParameter> topVW = CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.VW_HT_Template,
                    1,
                    topSegmentCount,
                    FormulaParameterGroup,
                    ParameterType.Length);

                    //Параметры высоты левые
                    List<FamilyParameter> topHLeft = CreateParametersByTemplate(familyDoc,
                     TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_L_Template,
                     1,
                     topSegmentCount,
                     FormulaParameterGroup,
                     ParameterType.Length);

                    List<FamilyParameter> topHRight = CreateParametersByTemplate(familyDoc,
                     TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_R_Template,
                     1,
                     topSegmentCount,
                     FormulaParameterGroup,
                     ParameterType.Length);

                    // Right heights are assigned first, then left heights, then the maxima that
                    // read both. The two height groups refer to each other across neighbouring
                    // segments: right k uses left k, and left k uses right k - 1.
                    AssignTop_H_R_Formula(topHRight, familyDoc.FamilyManager);
                    AssignTop_H_L_Formula(topHLeft, familyDoc.FamilyManager);
                    AssignTop_VW_Formula(topVW, familyDoc.FamilyManager);
                }
                else
                {
                    //Напомню что верхние параметры уже созданы
                    List<FamilyParameter> topH = CreateParametersByTemplate(familyDoc,
                    TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_Template,
                    2,
                    topSegmentCount - 1,
                    FormulaParameterGroup,
                    ParameterType.Length);
                    // With topSegmentCount 4, heights 2 and 3 are created. Height 2 becomes height
                    // 1 plus length 2 times tan of angle 2, and height 3 becomes height 2 plus
                    // length 3 times tan of angle 3.
                    AssignTopHFormula(topH, familyDoc.FamilyManager);
                }

                //Параметры высоты левые
                List<FamilyParameter> bottomHLeft = CreateParametersByTemplate(familyDoc,
                 TRUSS_FAMILY_GEN_PARAMETERS.BCH_H_L_Template,
                 2,
                 bottomSegmentCount,
                 FormulaParameterGroup,
                 ParameterType.Length);

                // Right heights stop one short of the segment count because right height k reads
                // the offset at k + 1; left heights run from 2 to bottomSegmentCount.
                List<FamilyParameter> bottomHRight = CreateParametersByTemplate(familyDoc,
                 TRUSS_FAMILY_GEN_PARAMETERS.BCH_H_R_Template,
                 1,
                 bottomSegmentCount - 1,
                 FormulaParameterGroup,
                 ParameterType.Length);

                // This is the same cross-reference as on the top chord: right k reads left k, left
                // k reads right k - 1, and the minima read both.
                AssignBottom_H_R_Formula(bottomHRight, familyDoc.FamilyManager);
                AssignBottom_H_L_Formula(bottomHLeft, familyDoc.FamilyManager);
                AssignBottom_VW_Formula(bottomVW, familyDoc.FamilyManager);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets each bottom min-height parameter (index k = i + 1) to the smaller of the left and
        /// right bottom heights at k, using Revit if(). The last one compares its left height with
        /// the unindexed name in BCH_HR_1L_Template instead. With three segments this gives min(L1,
        /// R1), min(L2, R2) and min(L3, BCH_HR_1L).
        /// </summary>
        private static void AssignBottom_VW_Formula(List<FamilyParameter> parameters, FamilyManager fm)
        {
            try
            {
                string formulaTemplate = "if({0} < {1}, {0}, {1})";

                int fromIndex = 1;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        string formula = "";
                        if (i == parameters.Count - 1)
                        {
                            string left = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_H_L_Template, i + fromIndex);
                            string right = TRUSS_FAMILY_GEN_PARAMETERS.BCH_HR_1L_Template;
                            formula = string.Format(formulaTemplate, left, right);
                        }
                        else
                        {
                            string left = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_H_L_Template, i + fromIndex);
                            string right = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_H_R_Template, i + fromIndex);
                            formula = string.Format(formulaTemplate, left, right);
                        }

                        // Each formula has its own try, so one rejected formula does not stop the
                        // rest of the list.
                        try
                        {
                            fm.SetFormula(fp, formula);
                        }
                        catch
                        {
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets each top max-height parameter (index k = i + 1) to the larger of two heights, and
        /// compares left and right heights at k for the middle ones. The first uses height 1 from
        /// TCH_H_Template in place of a left height. The last uses the unindexed TCH_HR_Template
        /// name in place of a right height. A single-segment truss gets both substitutions.
        /// </summary>
        private static void AssignTop_VW_Formula(List<FamilyParameter> parameters, FamilyManager fm)
        {
            try
            {
                string formulaTemplate = "if({0} > {1}, {0}, {1})";

                int fromIndex = 1;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        string formula = "";
                        if (i == 0 && i == parameters.Count - 1)
                        {
                            string left = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_Template, 1);
                            string right = TRUSS_FAMILY_GEN_PARAMETERS.TCH_HR_Template;
                            formula = string.Format(formulaTemplate, left, right);
                        }
                        else if (i == 0)
                        {
                            string left = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_Template, 1);
                            string right = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_R_Template, i + fromIndex);
                            formula = string.Format(formulaTemplate, left, right);
                        }
                        else if (i == parameters.Count - 1)
                        {
                            string left = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_L_Template, i + fromIndex);
                            string right = TRUSS_FAMILY_GEN_PARAMETERS.TCH_HR_Template;
                            formula = string.Format(formulaTemplate, left, right);
                        }
                        else
                        {
                            string left = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_L_Template, i + fromIndex);
                            string right = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_R_Template, i + fromIndex);
                            formula = string.Format(formulaTemplate, left, right);
                        }

                        // There is no inner try here, so the first failed SetFormula leaves every
                        // later parameter in the list without a formula.
                        fm.SetFormula(fp, formula);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Right bottom height k = i + 1 reads the offset at k + 1 and the left height at k.
        /// BCH_Offset_from_Level is the if() condition: when true the result is the offset plus
        /// H_D; when false H_D cancels and the result is the left height plus the offset. With left
        /// height 500, offset 100 and H_D 300, false gives 500 - 300 + 100 + 300 = 600 and true
        /// gives 100 + 300 = 400.
        /// </summary>
        private static void AssignBottom_H_R_Formula(List<FamilyParameter> parameters, FamilyManager fm)
        {
            try
            {
                string template = "if({0}, {1}, {2} - {3} + {4}) + {5}";
                int fromIndex = 2;
                string HD = TRUSS_FAMILY_GEN_PARAMETERS.H_D;
                string offsetFromLevel = TRUSS_FAMILY_GEN_PARAMETERS.BCH_Offset_from_Level;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        string offset = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_O_Template, i + fromIndex);
                        string leftHeight = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_H_L_Template,i + fromIndex - 1);
                        string formula = string.Format(template, offsetFromLevel, offset, leftHeight, HD, offset, HD);
                        try
                        {
                            fm.SetFormula(fp, formula);
                        }
                        catch
                        {
                        }
                    }
                }

            }
            catch
            {

            }
        }
        /// <summary>
        /// Left bottom height k = i + 2 is right height k - 1 raised by the rise of segment k,
        /// which is its length times tan of its angle. With right height 600, length 1000 and a
        /// tangent of 0.1, it is 600 + 100 = 700.
        /// </summary>
        private static void AssignBottom_H_L_Formula(List<FamilyParameter> parameters, FamilyManager fm)
        {
            try
            {
                string template = "{0} + {1} * tan({2})";
                int fromIndex = 2;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        string first = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_H_R_Template, i + fromIndex - 1);
                        string second = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_L_Template, i + fromIndex);
                        string third = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.BCH_P_Template, i + fromIndex);
                        string formula = string.Format(template, first, second, third);
                        fm.SetFormula(fp, formula);
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// The list starts at index 2, so position i holds height k = i + 2. Its formula adds the
        /// rise of segment k (length k times tan of angle k) to height k - 1.
        /// </summary>
        private static void AssignTopHFormula(List<FamilyParameter> parameters, FamilyManager fm)
        {
            try
            {
                int fromIndex = 1;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        string first = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_Template, (i + fromIndex).ToString());
                        string second = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_L_Template, (i + fromIndex + 1).ToString());
                        string third = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_P_Template, (i + fromIndex + 1).ToString());
                        string formula = first + " + " + second + " * tan(" + third + ")";
                        fm.SetFormula(fp, formula);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Top right height k = i + 1 is left height k plus the offset at k + 1. The last parameter
        /// instead gets a fixed literal formula that does not change with its index or the segment
        /// count.
        /// </summary>
        private static void AssignTop_H_R_Formula(List<FamilyParameter> parameters, FamilyManager fm)
        {
            try
            {
                string template = "{0} + {1}";
                int fromIndex = 2;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        if (i == parameters.Count - 1)
                        {
                            fm.SetFormula(fp, "TCH_H_1L + TCH_O_2");
                            continue;
                        }
                        string first = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_O_Template, (i + fromIndex).ToString());
                        string second = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_L_Template, i + fromIndex - 1);
                        string formula = string.Format(template, second, first);
                        fm.SetFormula(fp, formula);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Top left height 1 simply equals height 1 from TCH_H_Template. From index 2 on, left
        /// height k is right height k - 1 plus length k times tan of angle k, mirroring the bottom
        /// chord.
        /// </summary>
        private static void AssignTop_H_L_Formula(List<FamilyParameter> parameters, FamilyManager fm)
        {
            try
            {
                string template = "{0} + {1} * tan({2})";
                int fromIndex = 1;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        if (i == 0)
                        {
                            fm.SetFormula(fp, string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_Template, 1));
                            continue;
                        }
                        string first = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_H_R_Template, i + fromIndex - 1);
                        string second = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_L_Template, i + fromIndex);
                        string third = string.Format(TRUSS_FAMILY_GEN_PARAMETERS.TCH_P_Template, i + fromIndex);
                        string formula = string.Format(template, first, second, third);
                        fm.SetFormula(fp, formula);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Position i holds the sum at index k = i + 2 and gets the sum of the template from 1
        /// through k. That mapping holds only while the list has one entry per index, with none
        /// skipped.
        /// </summary>
        private static void AssignSumFormula(List<FamilyParameter> parameters, string template, FamilyManager fm)
        {
            try
            {
                int fromIndex = 2;
                for (int i = 0; i < parameters.Count; i++)
                {
                    FamilyParameter fp = parameters[i];
                    if (fp.CanAssignFormula)
                    {
                        string formula = CreateSumFormula(fp, template, 1, i + fromIndex);
                        fm.SetFormula(fp, formula);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Создаём параметры по шаблону +- по порядку, без повторений
        /// </summary>
        /// <param name="familyDoc"></param>
        /// <param name="template"></param>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public static List<FamilyParameter> CreateParametersByTemplate(Document familyDoc,
            string template,
            int from,
            int to,
            BuiltInParameterGroup bpg,
            ParameterType pt,
            bool instance = true)
        {
            // Indices run from `from` to `to` inclusive, so from > to returns an empty list
            // without touching the family. A parameter already present under the formatted name is
            // reused with its existing group, type and instance setting. A new one gets bpg, pt
            // and the instance flag. If a call throws, the loop stops and the parameters gathered
            // so far are returned.
            List<FamilyParameter> parameters = new List<FamilyParameter>();
            try
            {
                for (int i = from; i <= to; i++)
                {
                    string pName = string.Format(template, i);
                    FamilyParameter parameter = ParameterUtilsAc.GetParameter(familyDoc.FamilyManager, pName);
                    if (parameter == null)
                    {
                        parameter = familyDoc.FamilyManager.AddParameter(pName, bpg, pt, instance);
                    }
                    if (parameter != null)
                    {
                        parameters.Add(parameter);
                    }
                }
            }
            catch
            {
            }
            return parameters;
        }

        /// <summary>
        /// Формула суммы параметров по шаблону
        /// </summary>
        public static string CreateSumFormula(FamilyParameter fp,
            string template,
            int from,
            int to)
        {
            // Builds "name(from) + ... + name(to)" from the template: from 1 to 3 gives the three
            // formatted names joined by " + ". fp is only checked for null; a null fp, or from >
            // to, yields an empty string.
            string formula = "";
            try
            {
                if (fp != null)
                {
                    string separator = " + ";

                    for (int i = from; i <= to; i++)
                    {
                        if (i != from)
                        {
                            formula += separator;
                        }
                        formula += string.Format(template, i);
                    }
                }
            }
            catch
            {
            }

            return formula;
        }

    }

}
