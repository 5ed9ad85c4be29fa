/*
 * Reads, writes, copies and compares Revit element parameters by name or built-in id, hiding the
 * storage-type dispatch behind object-typed values. GetParameter resolves a parameter; GetValue
 * turns it into a bool, double, int, string or ElementId; and SetValue writes such a value back
 * according to the parameter's type. The bulk methods loop over dictionaries and lists of names,
 * skipping parameters that are missing, and can pop an error box for them. The static
 * DisableErrorsInRevitSession flag silences those boxes in both name-driven GetValues overloads
 * for the rest of the process once it is set. Writes call Parameter.Set, so callers need an open
 * Revit transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Autodesk.Revit.DB;
using Tallenex.Gui;
using TelvaVia.ElementUtils;
using System.Collections;
using Tallenex.Mui;

namespace Tallenex.Revit.Libs
{
    class MyParameter
    {
        /// <summary>
        /// Once true, it suppresses the missing-parameter message boxes of the two GetValues
        /// overloads that take showErrors. It does not affect CopyValues, and no method shown
        /// resets it.
        /// </summary>
        public static bool DisableErrorsInRevitSession = false;
        public MyParameter()
        {
        }

        /// <summary>
        /// Returns true only if every expected entry matches, and true for an empty dictionary.
        /// Doubles are compared after rounding both sides to 5 decimals, so 1.000001 matches 1.0
        /// but 1.00001 does not. Any other value is compared with the VB object comparison in
        /// binary (case-sensitive) mode, so a bool expected value matches the bool that GetValue
        /// returns for Yes/No parameters.
        /// </summary>
        public static bool CheckParametersValues(Element oElement, Dictionary<string, object> @params)
        {
            foreach (KeyValuePair<string, object> expected in @params)
            {
                if (expected.Value is double)
                {
                    if (Math.Round(Conversions.ToDouble(MyParameter.GetValue(oElement, expected.Key)), 5) != Math.Round(Conversions.ToDouble(expected.Value), 5))
                    {
                        return false;
                    }
                }
                else
                {
                    if (Operators.ConditionalCompareObjectNotEqual(MyParameter.GetValue(oElement, expected.Key), expected.Value, false))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public static bool IsSystemParameterName(string paramName)
        {
            // Case-sensitive match, so "comments" or "MARK" return false.
            if (!(string.Compare(paramName, "Comments", false) != 0))
            {
                return true;
            }
            if (!(string.Compare(paramName, "Mark", false) != 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes nothing if the parameter is read-only, and raises no error for it. The parameter
        /// type is checked before the storage type, so Yes/No and Length/Volume/Angle take their
        /// own paths even though they also have an integer or double storage type.
        /// </summary>
        public static void SetValue(ref Parameter p, object value)
        {
            if (p.IsReadOnly != true)
            {
                switch (p.Definition.ParameterType)
                {
                    case ParameterType.YesNo:
                        {
                            // Any nonzero value is written as 1 and zero as 0. For example, 5 is
                            // stored as 1, so reading it back with GetValue gives true.
                            NewLateBinding.LateCall(p, null, "Set", new object[] { Interaction.IIf(Conversions.ToInteger(value) != 0, 1, 0) }, null, null, null, true);
                            return;
                        }

                    case ParameterType.Length:
                    case ParameterType.Volume:
                    case ParameterType.Angle:
                        // Magnitudes below 0.0001 are written as exactly 0.0. For example, 0.00005
                        // is stored as 0, while 0.0002 is stored unchanged.
                        if (Math.Abs(Conversions.ToDouble(value)) < 0.0001)
                            p.Set(0.0);
                        else p.Set(Conversions.ToDouble(value));
                        return;
                }
                switch (p.StorageType)
                {
                    case StorageType.Double:
                        {
                            p.Set(Conversions.ToDouble(value));
                            return;
                        }

                    case StorageType.Integer:
                        {
                            p.Set(Conversions.ToInteger(value));
                            return;
                        }

                    case StorageType.String:
                        {
                            p.Set(Conversions.ToString(value));
                            return;
                        }

                    // The value must already be an ElementId; the cast does no conversion. Storage
                    // types not listed here are left unchanged.
                    case StorageType.ElementId:
                        {
                            p.Set((ElementId)value);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Does nothing if the element has no parameter with that name.
        /// </summary>
        public static void SetValue(Element oElement, string name, object value)
        {
            Parameter p = MyParameter.GetParameter(oElement, name);
            if (p != null)
            {
                MyParameter.SetValue(ref p, RuntimeHelpers.GetObjectValue(value));
            }
        }

        /// <summary>
        /// Built-in variant. It looks the parameter up with Element.get_Parameter and does nothing
        /// if that yields null.
        /// </summary>
        public static void SetValue(Element oElement, BuiltInParameter def, object value)
        {
            Parameter p = MyParameter.GetParameter(oElement, def);
            if (p != null)
            {
                MyParameter.SetValue(ref p, RuntimeHelpers.GetObjectValue(value));
            }
        }

        /// <summary>
        /// Delegates to SetValuesWithoutSuspend, so the two are interchangeable.
        /// </summary>
        public static void SetValues(Element oElement, Dictionary<string, object> @params)
        {
            MyParameter.SetValuesWithoutSuspend(oElement, @params);
        }

        /// <summary>
        /// Writes each entry by parameter name and skips names that do not resolve, without
        /// reporting them. Dictionary keys are parameter names.
        /// </summary>
        public static void SetValuesWithoutSuspend(Element oElement, Dictionary<string, object> @params)
        {
            foreach (KeyValuePair<string, object> keyAndValue in @params)
            {
                Parameter p = MyParameter.GetParameter(oElement, keyAndValue.Key, null);
                if (p != null)
                {
                    MyParameter.SetValue(ref p, RuntimeHelpers.GetObjectValue(keyAndValue.Value));
                }
            }
        }

        /// <summary>
        /// Writes in the same per-key way as SetValuesWithoutSuspend, with missing parameters
        /// skipped silently.
        /// </summary>
        public static void SetValuesWithSuspend(Element oElement, Dictionary<string, object> @params)
        {
            DateTime now = DateTime.Now;
            long ticks = now.Ticks;
            foreach (KeyValuePair<string, object> keyAndValue in @params)
            {
                Parameter p = MyParameter.GetParameter(oElement, keyAndValue.Key, null);
                if (p != null)
                {
                    MyParameter.SetValue(ref p, RuntimeHelpers.GetObjectValue(keyAndValue.Value));
                }
            }
        }

        /// <summary>
        /// Tries the primary name first and only falls back to alternativeName when that lookup
        /// yields null. The result is null if neither resolves.
        /// </summary>
        public static Parameter GetParameter(Element elem, string name, string alternativeName = null)
        {
            Autodesk.Revit.DB.Parameter oPar = ParameterUtilsAc.GetParameter(elem, name);
            if (oPar == null && alternativeName != null)
            {
                oPar = ParameterUtilsAc.GetParameter(elem, alternativeName);
            }
            return oPar;

        }

        /// <summary>
        /// Prefers "Roof Width" and reads "Length" only when "Roof Width" is absent. It must choose
        /// the same way as GetGridLegthParameterName so that the value and the reported name agree.
        /// </summary>
        public static double GetGridLegth(Element oGrid)
        {
            Autodesk.Revit.DB.Parameter p;
            p = ParameterUtilsAc.GetParameter(oGrid, "Roof Width");
            if (p != null)
            {
                return p.AsDouble();
            }
            else
            {
                p = Tallenex.Revit.Libs.MyParameter.GetParameter(oGrid, "Length");
                return p.AsDouble();
            }
        }
        /// <summary>
        /// Returns the name of the parameter that GetGridLegth reads, by the same presence test on
        /// "Roof Width".
        /// </summary>
        public static string GetGridLegthParameterName(Element oGrid)
        {
            Autodesk.Revit.DB.Parameter p;
            p = ParameterUtilsAc.GetParameter(oGrid, "Roof Width");
            if (p != null)
            {
                return "Roof Width";
            }
            else
            {
                return "Length";
            }
        }

        public static Parameter GetParameter(Element elem, BuiltInParameter def)
        {
            return elem.get_Parameter(def);
        }

        /// <summary>
        /// Result types: Yes/No gives a bool, true only when the stored integer is exactly 1.
        /// Double, ElementId and integer storage give the raw value. String storage gives the text,
        /// with null turned into "".
        /// </summary>
        public static object GetValue(Parameter p)
        {
            ParameterType paramType = p.Definition.ParameterType;
            if (paramType == ParameterType.YesNo)
            {
                return p.AsInteger() == 1;
            }
            else
            {
                switch (p.StorageType)
                {
                    case StorageType.Double:
                        return p.AsDouble();
                    case StorageType.ElementId:
                        return p.AsElementId();
                    case StorageType.Integer:
                        return p.AsInteger();
                    case StorageType.String:
                        {
                            if (p.AsString() != null)
                            {
                                return p.AsString();
                            }
                            else
                            {
                                return "";
                            }
                        }
                }
                // Reached only for storage types not handled above. It falls back to the formatted
                // display string, or "" if there is none.
                if (p.AsValueString() != null)
                {
                    return p.AsValueString();
                }
                else {
                    return "";
                }
            }
        }

        /// <summary>
        /// Returns null when neither name resolves, so callers cannot tell a missing parameter from
        /// a read that yields null.
        /// </summary>
        public static object GetValue(Element elem, string name, string alternativeName = null)
        {
            object value;
            Parameter P = MyParameter.GetParameter(elem, name, alternativeName);
            if (P != null)
            {
                value = MyParameter.GetValue(P);
            }
            else
            {
                value = null;
            }
            return value;

        }
        /// <summary>
        /// Same as the name-based overload but resolves by built-in id, and also returns null when
        /// the parameter is absent.
        /// </summary>
        public static object GetValue(Element elem, BuiltInParameter builtinParameter)
        {
            object value;
            Parameter P = MyParameter.GetParameter(elem, builtinParameter);
            if (P != null)
            {
                value = MyParameter.GetValue(P);
            }
            else
            {
                value = null;
            }
            return value;

        }
        /// <summary>
        /// Collects the element's parameters into a dictionary keyed by definition name. If two
        /// parameters share a name, the later one in elem.Parameters overwrites the earlier.
        /// </summary>
        public static Dictionary<string, object> GetValues(Element elem, bool skipBuiltInLength = false)
        {
            // Fixed to true, so the first part of the filter below excludes every built-in
            // parameter whatever skipBuiltInLength is. Only non-built-in (for example shared or
            // family) parameters reach the result.
            bool visibleOnly = true;
            Dictionary<string, object> @params = new Dictionary<string, object>();
            bool isBuiltIn = false;
            foreach (object param in elem.Parameters)
            {
                Parameter p = (Parameter)param;
                isBuiltIn = false;
                // A parameter counts as built-in when its definition is internal and carries a
                // valid BuiltInParameter id.
                if (p.Definition is InternalDefinition definition && definition.BuiltInParameter != BuiltInParameter.INVALID)
                {
                    isBuiltIn = true;
                }


                if (!((isBuiltIn & visibleOnly) | ((isBuiltIn & string.Compare(p.Definition.Name, "Length", false) == 0) & skipBuiltInLength)))
                {
                    @params[p.Definition.Name] = RuntimeHelpers.GetObjectValue(MyParameter.GetValue(p));
                }
            }
            return @params;
        }


        /// <summary>
        /// Each key is the name used in the result, and each value is the parameter name read from
        /// the element. An empty value means the same name is used for both. Missing parameters are
        /// left out of the result rather than stored as null.
        /// </summary>
        public static Dictionary<string, object> GetValues(Autodesk.Revit.DB.Element elem, Dictionary<string, string> paramCorrelation, bool showErrors)
        {
            Dictionary<string, object> @params = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> correlation in paramCorrelation)
            {
                string newName = correlation.Key;
                string oldName = correlation.Value;
                if (string.Compare(oldName, "", false) == 0)
                {
                    oldName = newName;
                }
                Parameter P = Tallenex.Revit.Libs.MyParameter.GetParameter(elem, oldName, null);
                if (P == null)
                {
                    // The error box appears only when showErrors is set, the session flag is off,
                    // and the name does not begin with one of the four Length_/Pitch_ Left/Right
                    // prefixes. Those names are therefore allowed to be missing without a message.
                    if (showErrors && !DisableErrorsInRevitSession && !(oldName.StartsWith("Length_Left_") | oldName.StartsWith("Length_Right_") | oldName.StartsWith("Pitch_Left_") | oldName.StartsWith("Pitch_Right_")))
                    {
                        Tallenex.Mui.Mui.GetMuiTextFormatted("MyParameter_Error_GetValuesCannotRead", new string[]
                        {
                                oldName,
                                ElementInfoUtils.GetFamilyAndTypeName(elem, false)
                        }, "Unable to read parameter '{0}' from '{1}'.", "TelvaVia.Revit.Rafter.Libs", false, false);
                        Tallenex.Mui.Mui.GetMuiText("MuiMessageBox_Error_Caption", "Error", "Tallenex.Mui", false, false);
                        MuiMessageBox.ShowErrorFormatted("MyParameter_Error_GetValuesCannotRead", new string[]
                        {
                                oldName,
                                ElementInfoUtils.GetFamilyAndTypeName(elem, false)
                        }, "Unable to read parameter '{0}' from '{1}'.", null, "TelvaVia.Revit.Rafter.Libs", false);
                    }
                }
                else
                {
                    // Stored under the result name, not the parameter name. For example, {"W":
                    // "Roof Width"} yields a "W" entry.
                    @params[newName] = RuntimeHelpers.GetObjectValue(Tallenex.Revit.Libs.MyParameter.GetValue(P));
                }
            }
            return @params;
        }

        /// <summary>
        /// One-way switch. Once called, it silences the GetValues error boxes for the rest of the
        /// process.
        /// </summary>
        public static void SetDisableErrorsInRevitSession()
        {
            DisableErrorsInRevitSession = true;
        }
        /// <summary>
        /// List variant: result keys equal the parameter names. Missing names are omitted, and an
        /// error box is shown only if showErrors is set and the session flag is off. There is no
        /// prefix exemption here, unlike the correlation overload.
        /// </summary>
        public static Dictionary<string, object> GetValues(Autodesk.Revit.DB.Element elem, List<string> paramList, bool showErrors)
        {
            Dictionary<string, object> @params = new Dictionary<string, object>();

            foreach (string param in paramList)
            {
                Parameter P = Tallenex.Revit.Libs.MyParameter.GetParameter(elem, param, null);
                if (P == null)
                {
                    if (showErrors && !DisableErrorsInRevitSession)
                    {
                        Tallenex.Mui.Mui.GetMuiTextFormatted("MyParameter_Error_GetValuesCannotRead", new string[]
                        {
                                param,
                                ElementInfoUtils.GetFamilyAndTypeName(elem, false)
                        }, "Unable to read parameter '{0}' from '{1}'.", "TelvaVia.Revit.Rafter.Libs", false, false);
                        Tallenex.Mui.Mui.GetMuiText("MuiMessageBox_Error_Caption", "Error", "Tallenex.Mui", false, false);
                        MuiMessageBox.ShowErrorFormatted("MyParameter_Error_GetValuesCannotRead", new string[]
                        {
                                param,
                                ElementInfoUtils.GetFamilyAndTypeName(elem, false)
                        }, "Unable to read parameter '{0}' from '{1}'.", null, "TelvaVia.Revit.Rafter.Libs", false);
                    }
                }
                else
                {
                    @params[param] = RuntimeHelpers.GetObjectValue(Tallenex.Revit.Libs.MyParameter.GetValue(P));
                }
            }
            return @params;
        }

        /// <summary>
        /// Builds a new dictionary whose insertion order puts the listed keys first, then the
        /// remaining keys in the input's enumeration order. Names in ordering that params lacks are
        /// ignored, and a repeated name simply rewrites the same entry.
        /// </summary>
        public static Dictionary<string, object> OrderParameters(Dictionary<string, object> @params, List<string> ordering)
        {
            Dictionary<string, object> orderedParams = new Dictionary<string, object>();
            foreach (string key in ordering)
            {
                if (@params.ContainsKey(key))
                {
                    orderedParams[key] = RuntimeHelpers.GetObjectValue(@params[key]);
                }
            }

            foreach (KeyValuePair<string, object> p in @params)
            {
                if (!orderedParams.ContainsKey(p.Key))
                {
                    orderedParams[p.Key] = RuntimeHelpers.GetObjectValue(p.Value);
                }
            }
            return orderedParams;
        }

        /// <summary>
        /// Formats a value for display according to the parameter's type. It does not read the
        /// parameter's stored value; only newvalue is shown.
        /// </summary>
        public static string GetDebugValue(Parameter p, object newvalue)
        {
            string debugValue;
            switch (p.Definition.ParameterType)
            {
                case ParameterType.Angle:
                    {
                        // Converts the angle from radians to degrees, showing both the full value
                        // and the value rounded to 5 decimals.
                        debugValue = Conversions.ToString(GuiUnits.RadiansToDegrees(Conversions.ToDouble(newvalue))) + " dgr    (" + Conversions.ToString(Math.Round(GuiUnits.RadiansToDegrees(Conversions.ToDouble(newvalue)), 5)) + ")";
                        break;
                    }

                case ParameterType.Length:
                    {
                        // Concatenates the raw value, its GuiUnits.FeetToInches conversion and its
                        // GuiUnits.FeetToMeters conversion, both unrounded and rounded to 5
                        // decimals. newvalue must convert to a double or this throws.
                        debugValue = Conversions.ToString(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(newvalue, " '  =  "), GuiUnits.FeetToInches(Conversions.ToDouble(newvalue))), " \" "), "  =  "), GuiUnits.FeetToMeters(Conversions.ToDouble(newvalue))), " mm    ("), Math.Round(GuiUnits.FeetToMeters(Conversions.ToDouble(newvalue)), 5)), ")"));
                        break;
                    }

                case ParameterType.YesNo:
                    {
                        debugValue = Conversions.ToString(Operators.ConcatenateObject(newvalue, "   (yes/no)"));
                        break;
                    }

                case ParameterType.Integer:
                case ParameterType.Number:
                    {
                        debugValue = Conversions.ToString(newvalue);
                        break;
                    }

                case ParameterType.Text:
                    {
                        debugValue = Conversions.ToString(newvalue);
                        break;
                    }

                // Any type not listed, for example Volume, gives the fixed text "not implemented".
                default:
                    {
                        debugValue = "not implemented";
                        break;
                    }
            }
            return debugValue;
        }

        /// <summary>
        /// Returns false without writing in four cases: either parameter is missing, their storage
        /// types differ, the target is read-only, or the storage type is not one of the four
        /// handled. Otherwise it copies the raw stored value with no unit or type conversion and
        /// returns true.
        /// </summary>
        public static bool CopyValue(Element oSource, string sourceParamName, Element oTarget, string targetParamName)
        {
            Autodesk.Revit.DB.Parameter sourceParm = ParameterUtilsAc.GetParameter(oSource, sourceParamName);
            Autodesk.Revit.DB.Parameter targetParm = ParameterUtilsAc.GetParameter(oTarget, targetParamName);
            if (sourceParm == null | targetParm == null)
            {
                return false;
            }
            else if (sourceParm.StorageType != targetParm.StorageType)
            {
                return false;
            }
            else if (targetParm.IsReadOnly)
            {
                return false;
            }
            else
            {
                switch (sourceParm.StorageType)
                {
                    case StorageType.Double:
                        {
                            targetParm.Set(sourceParm.AsDouble());
                            return true;
                        }

                    case StorageType.ElementId:
                        {
                            targetParm.Set(sourceParm.AsElementId());
                            return true;
                        }

                    case StorageType.Integer:
                        {
                            targetParm.Set(sourceParm.AsInteger());
                            return true;
                        }

                    case StorageType.String:
                        {
                            targetParm.Set(sourceParm.AsString());
                            return true;
                        }

                    default:
                        {
                            return false;
                        }
                }
            }
        }

        /// <summary>
        /// Shortcut for copying between parameters that have the same name on both elements.
        /// </summary>
        public static bool CopyValue(Element oSource, Element oTarget, string parameterName)
        {
            return MyParameter.CopyValue(oSource, parameterName, oTarget, parameterName);
        }

        /// <summary>
        /// This always returns false whatever was copied; callers cannot use it to detect
        /// failures.
        /// </summary>
        public static bool CopyValues(Element oSource, Element oTarget, Collection parameterNames, bool showErrors)
        {
            // Items of the VB Collection are converted to strings and copied one by one. Each
            // failed copy produces its own error box when showErrors is set, so ten failures show
            // ten boxes.
            foreach (object name in parameterNames)
            {
                string parameterName = Conversions.ToString(name);
                if (!Tallenex.Revit.Libs.MyParameter.CopyValue(oSource, oTarget, parameterName))
                {
                    if (showErrors)
                    {
                        MuiMessageBox.ShowErrorFormatted("MyParameter_Error_CopyValuesCannotCopySame", new string[]
                        {
                        parameterName,
                        ElementInfoUtils.GetFamilyAndTypeName(oSource, false),
                        ElementInfoUtils.GetFamilyAndTypeName(oTarget, false)
                        }, "Unable to copy parameter '{0}' from '{1}' to '{2}'.", null, "TelvaVia.Revit.Rafter.Libs", false);
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Each key is the target parameter name and each value is the source parameter name, the
        /// reverse order of CopyValue's arguments. An empty value copies between same-named
        /// parameters. As with the Collection overload, failures show a box per entry when
        /// showErrors is set, and the return value is false regardless.
        /// </summary>
        public static bool CopyValues(Element oSource, Element oTarget, Dictionary<string, string> parameterNames, bool showErrors)
        {
            foreach (KeyValuePair<string, string> names in parameterNames)
            {
                string key = names.Key;
                string value = names.Value;
                if (string.Compare(value, "", false) == 0)
                {
                    value = key;
                }
                if (!Tallenex.Revit.Libs.MyParameter.CopyValue(oSource, value, oTarget, key))
                {
                    if (showErrors)
                    {
                        MuiMessageBox.ShowErrorFormatted("MyParameter_Error_CopyValuesCannotCopyDiff", new string[]
                        {
                            names.Value,
                            ElementInfoUtils.GetFamilyAndTypeName(oSource, false),
                            names.Key,
                            ElementInfoUtils.GetFamilyAndTypeName(oTarget, false)
                        }, "Unable to copy parameter '{0}' of '{1}' to parameter '{2}' of '{3}'.", null, "TelvaVia.Revit.Rafter.Libs", false);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Each correlation key is looked up in config, and its value is stored under the
        /// correlation's value name. An empty value keeps the key name. For example, {"Span":
        /// "Length"} copies config["Span"] into the result as "Length". Keys missing from config
        /// are skipped. If two keys map to the same value name, the later one wins.
        /// </summary>
        public static Dictionary<string, object> GetParameterValues(Dictionary<string, object> config, Dictionary<string, string> paramCorrelation)
        {
            Dictionary<string, object> @params = new Dictionary<string, object>();
            foreach (KeyValuePair<string, string> correlation in paramCorrelation)
            {
                string key = correlation.Key;
                string value = correlation.Value;
                if (string.Compare(value, "", false) == 0)
                {
                    value = key;
                }
                try
                {
                    if (config.ContainsKey(key))
                    {
                        @params[value] = RuntimeHelpers.GetObjectValue(config[key]);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception from the lookup is recorded and cleared at once, so that entry
                    // is dropped and the loop goes on with the next correlation.
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
            return @params;
        }
    }
}
