/*
 * Reads, writes, checks and formats values of Revit family parameters for a given family type
 * through the FamilyManager. Lookups by name go through FamilyManager.get_Parameter, and the
 * setters then branch first on the parameter's ParameterType and otherwise on its StorageType.
 * Writes go through FamilyManager.Set or SetFormula, and reads go through the FamilyType
 * accessors. No state is kept between calls, so each method can be called on its own.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Tallenex.Gui;

namespace Tallenex.Revit.Libs
{
	class MyFamilyParameter
	{
		/// <summary>
		/// Returns one message for each parameter whose value for oType fails to read, and an empty
		/// list when all pass; a parameter with no value in the type is not reported.
		/// </summary>
		public static List<string> Validate(FamilyManager oFamilyManager, FamilyType oType)
		{
			List<string> validateResult = new List<string>();
			bool isOK = true;
			foreach (FamilyParameter p in oFamilyManager.Parameters)
			{
				// The flag is reset for each parameter, so a failure on one parameter is not
				// carried over to the next.
				isOK = true;
				try
				{
					if (oType.HasValue(p))
					{
						if (p.StorageType == StorageType.Double)
						{
							if (oType.AsDouble(p).HasValue == false)
								isOK = false;
						}
						else if (p.StorageType == StorageType.ElementId)
						{
							try
							{
								oType.AsElementId(p);
							}
							catch (Exception ex)
							{
								isOK = false;
							}
						}
						else if (p.StorageType == StorageType.Integer)
						{
							if (oType.AsInteger(p).HasValue == false)
								isOK = false;
						}
						else if (p.StorageType == StorageType.String)
						{
							if (oType.AsString(p) == null)
								isOK = false;
						}
					}
				}
				catch (Exception ex)
				{
					// An exception from any accessor counts as a failure of that parameter, and
					// the loop goes on to the next one.
					validateResult.Add("Family Type:" + oType.Name + "   Family Parameter:" + p.Definition.Name + "   validating failed!");
				}
				if (!isOK)
					validateResult.Add("Family Type:" + oType.Name + "   Family Parameter:" + p.Definition.Name + "   validating failed!");
			}
			return validateResult;
		}


		/// <summary>
		/// Names with no matching parameter are skipped without error.
		/// </summary>
		public static void SetValues(FamilyManager oFamilyManager, Dictionary<string, object> @params)
		{
			foreach (KeyValuePair<string, object> param in @params)
			{
				FamilyParameter p = oFamilyManager.get_Parameter(param.Key);
				if (p != null)
					SetValue(oFamilyManager, ref p, param.Value);
			}
		}
		public static string GetDebugValue(FamilyParameter p, object newvalue)
		{
			string DebugMsg = "";
			switch (p.Definition.ParameterType)
			{
				case ParameterType.Angle:
					DebugMsg = Conversions.ToString(GuiUnits.RadiansToDegrees(Conversions.ToDouble(newvalue))) + " dgr    (" + Conversions.ToString(Math.Round(GuiUnits.RadiansToDegrees(Conversions.ToDouble(newvalue)), 5)) + ")";
					break;
				case ParameterType.Length:
					DebugMsg = Conversions.ToString(newvalue) + " '  =  " + Conversions.ToString(GuiUnits.FeetToMeters(Conversions.ToDouble(newvalue))) + " mm    (" + Conversions.ToString(Math.Round(GuiUnits.FeetToMeters(Conversions.ToDouble(newvalue)), 5)) + ")";
					break;
				case ParameterType.YesNo:
					DebugMsg = Conversions.ToString(newvalue) + "   (yes/no)";
					break;
				case ParameterType.Integer:
				case ParameterType.Number:
					DebugMsg = Conversions.ToString(newvalue);
					break;
				case ParameterType.Text:
					DebugMsg = Conversions.ToString(newvalue);
					break;
				default:
					DebugMsg = "not implemented";
					break;
			}
			return DebugMsg;
		}

		/// <summary>
		/// Looks up only the given name, because no alternative name is passed to GetParameter.
		/// </summary>
		public static void SetValue(FamilyManager oFamilyManager, string name, object value)
		{
			FamilyParameter p = GetParameter(oFamilyManager, name, null);
			if (p != null)
				SetValue(oFamilyManager, ref p, value);
		}
		public static void SetValue(FamilyManager oFamilyManager, ref FamilyParameter p, object value)
		{
			// Read-only and formula-driven parameters are left unchanged without any error.
			if (!p.IsReadOnly && !p.IsDeterminedByFormula)
			{
				object[] Args = new object[] { p, value };
				bool[] CopyBack = new bool[] { true, true };
				switch (p.Definition.ParameterType)
				{
					//all YesNo
					case ParameterType.YesNo:
						// The converted 0/1 argument is not copied back, so the caller's value
						// stays as passed.
						CopyBack[1] = false;
						// Any nonzero value becomes 1 and zero becomes 0, so 5 is stored as 1.
						Args[1] = Interaction.IIf(Conversions.ToInteger(value) != 0, 1, 0);
						NewLateBinding.LateCall(oFamilyManager, null, "Set", Args, null, null, CopyBack, true);
						if (CopyBack[0])
							p = (FamilyParameter)Conversions.ChangeType(Args[0], typeof(FamilyParameter));
						break;
					//all Length, Volume, Angle
					case ParameterType.Length:
					case ParameterType.Volume:
					case ParameterType.Angle:
						// Magnitudes below 0.0001 are written as exact zero; for example 0.00005
						// and -0.00005 both store 0.
						if (Math.Abs(Conversions.ToDouble(value)) < 0.0001)
							oFamilyManager.Set(p, 0d);
						else
							oFamilyManager.Set(p, Conversions.ToDouble(value));
						break;
					//Integer, Number
					case ParameterType.Integer:
						oFamilyManager.Set(p, Conversions.ToInteger(value));
						break;
					case ParameterType.Number:
						// Number parameters store doubles, so the value is written unrounded.
						oFamilyManager.Set(p, Conversions.ToDouble(value));
						break;
					default:
						// Parameter types not listed above are written according to how the
						// parameter stores its value.
						switch (p.StorageType)
						{
							//all Number
							case StorageType.Double:
								oFamilyManager.Set(p, Conversions.ToDouble(value));
								break;
							//all Integer
							case StorageType.Integer:
								oFamilyManager.Set(p, Conversions.ToInteger(value));
								break;
							//all Text
							case StorageType.String:
								oFamilyManager.Set(p, Conversions.ToString(value));
								break;
							//all Element Reference
							case StorageType.ElementId:
								oFamilyManager.Set(p, (ElementId)value);
								break;
							default:
								NewLateBinding.LateCall(oFamilyManager, null, "Set", Args, null, null, CopyBack, true);
								if (CopyBack[0])
									p = (FamilyParameter)Conversions.ChangeType(Args[0], typeof(FamilyParameter));
								if (CopyBack[1])
									value = Args[1];
								break;
						}
						break;
				}
			}
		}


		public static void SetFormulas(FamilyManager oFamilyManager, Dictionary<string, string> formulas)
		{
			foreach (KeyValuePair<string, string> formula in formulas)
			{
				FamilyParameter p = oFamilyManager.get_Parameter(formula.Key);
				if (p != null)
					SetFormula(oFamilyManager, p, formula.Value);
			}
		}
		public static void SetFormula(FamilyManager oFamilyManager, string paramName, string formula)
		{
			FamilyParameter p = oFamilyManager.get_Parameter(paramName);
			if (p != null)
				SetFormula(oFamilyManager, p, formula);
		}
		public static void SetFormula(FamilyManager oFamilyManager, FamilyParameter p, string formula)
		{
			string formulaText = formula;
			// A String parameter's formula is wrapped in double quotes unless it already contains
			// one, so abc becomes "abc" and "abc" is left as it is.
			if ((p.StorageType == StorageType.String) & !formulaText.Contains("\""))
				formulaText = "\"" + formulaText + "\"";
			oFamilyManager.SetFormula(p, formulaText);
		}


		public static object GetValue(FamilyType oType, FamilyParameter p)
		{
			object value;
			ParameterType type = p.Definition.ParameterType;
			switch (type)
			{
				case ParameterType.YesNo:
					bool? isTrue = default(bool?);
					// Only a stored 1 reads as true, so a stored 2 reads as false.
					if (oType.AsInteger(p).HasValue)
						isTrue = new bool?(oType.AsInteger(p).Value == 1);
					// The result is null when the type has no integer value for a YesNo
					// parameter.
					value = isTrue.HasValue ? (object)isTrue.Value : null;
					break;
				default:
					switch (p.StorageType)
					{
						case StorageType.Double:
							value = oType.AsDouble(p);
							break;
						case StorageType.ElementId:
							value = oType.AsElementId(p);
							break;
						case StorageType.Integer:
							value = oType.AsInteger(p);
							break;
						case StorageType.String:
							// A missing string reads as an empty string instead of null.
							if (oType.AsString(p) != null)
								value = oType.AsString(p);
							else
								value = "";
							break;
						default:
							if (oType.AsValueString(p) != null)
								value = oType.AsValueString(p);
							else
								value = "";
							break;
					}
					break;
			}
			return value;
		}

		public static FamilyParameter GetParameter(FamilyManager oFamilyManager, string name, string alternativeName = null)
		{
			FamilyParameter p = oFamilyManager.get_Parameter(name);
			// The alternative name is looked up only when the first name finds nothing.
			if (p == null & alternativeName != null)
				p = oFamilyManager.get_Parameter(alternativeName);
			return p;
		}
		/// <summary>
		/// Returns null when neither name matches a parameter.
		/// </summary>
		public static object GetValue(FamilyManager oFamilyManager, FamilyType oType, string name, string alternativeName = null)
		{
			object result;
			FamilyParameter p = GetParameter(oFamilyManager, name, alternativeName);
			if (p != null)
				result = GetValue(oType, p);
			else
				result = null;
			return result;
		}
	}

}
