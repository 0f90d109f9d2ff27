/*
 * Computes predicted lung-function values and lower limits of normal (LLN) for a patient by
 * reflection. For each property of a result model it turns the property name into an upper-case
 * key and asks GetEntity for an equation tool for that key and ethnicity. It then invokes that
 * tool's static method named "Get"+KEY+"PredicatedValue" or "Get"+KEY+"LLN". GetPredicatedPfm
 * scales results to integers in a PredictedPfmAPIModel, while GetLLNs keeps them as decimal
 * strings. That PredictedPfmAPIModel is the input of GetInspectionResult and the second
 * GetZscorePfm overload, which compare measured values with the stored predicted and LLN values to
 * produce z-scores.
 */
using System;
using System.Reflection;
using BasicModule;
using BasicModule.Investigation.Model;
using static BasicModule.Investigation.Model.InspectionSheetAPIModel;
using DetectionSystem.Vendor.PredictedPfm;
using Model;
using Tool;
using System.Collections.Generic;

namespace DetectionSystem
{
    public class PredictedPfmManager
    {
        /// <summary>
        /// These are the keys GetEntity matches. The reflection code builds keys by upper-casing
        /// property names, so a property "Fev1per" becomes FEV1PER and leads to a method named
        /// GetFEV1PERPredicatedValue or GetFEV1PERLLN.
        /// </summary>
        public const String FVCNAME = "FVC";
        public const String FEV1NAME = "FEV1";
        public const String FEV1PERNAME = "FEV1PER";
        public const String PEFNAME = "PEF";
        public const String FEF25NAME = "FEF25";
        public const String FEF50NAME = "FEF50";
        public const String FEF75NAME = "FEF75";
        public const String MMEFNAME = "MMEF";
        public const String VCMAXNAME = "VCMAX";
        public const String FEV1PVCMAX = "FEV1PVCMAX";
        public const String MVVNAME = "MVV";
        public const String VCNAME = "VC";
        public const String ERVNAME = "ERV";
        public const String ICNAME = "IC";


        /// <summary>
        /// Shared instance, created on the first GetInstance call and returned on every later one;
        /// the class keeps no other state.
        /// </summary>
        private static PredictedPfmManager _predictedPfmManager;

        public static PredictedPfmManager GetInstance()
        {
            if (_predictedPfmManager == null)
            {
                _predictedPfmManager = new PredictedPfmManager();
            }
            return _predictedPfmManager;
        }

        /// <summary>
        /// Chooses the equation tool for one key; the type argument is not read. MVV, VC, ERV and
        /// IC always give MvvAndVcPredicatedPfmTool, and FVC, FEV1 and FEV1PER always give
        /// GLI2012PredicatedPfmTool. PEF, FEF50, FEF75 and MMEF give ERS93 for ethnicity 1, 2 or 5
        /// and JianWH2017 for 3 or 4. FEF25 follows the same pattern, but uses
        /// DomesticPredicatedPfmTool for 3 or 4. Any other key returns null, and callers then leave
        /// that property untouched.
        /// </summary>
        private object GetEntity(int type,String key,int ethnicity)
        {
            // A fresh tool object is made on each call. Callers use it only to supply a type to
            // GetMethod and invoke the found method with a null target, so only static methods on
            // these tools can be reached.
            var lJianWH2017PredicatedPfmTool = new JianWH2017PredicatedPfmTool();
            var lGLI2012PredicatedPfmTool = new GLI2012PredicatedPfmTool();
            var lERS93PredicatedPfmTool = new ERS93PredicatedPfmTool();
            var lDomesticPredicatedPfmTool = new DomesticPredicatedPfmTool();
            var lFudan2011PredicatedPfmTool = new Fudan2011PredicatedPfmTool();
            var lYgStandardPredicatedPfmTool = new DetectionSystem.Vendor.PredictedPfm.YGStandardPredicatedPfmTool();
            var lMvvAndVcPredicatedPfmTool = new MvvAndVcPredicatedPfmTool();
            
            // The four MVV/VC keys return before any ethnicity test, so ethnicity has no effect on
            // them.
            if (key == PredictedPfmManager.MVVNAME)
            {
                return lMvvAndVcPredicatedPfmTool;
            }
            else if( key == PredictedPfmManager.VCNAME)
            {
                return lMvvAndVcPredicatedPfmTool;
            }
            else if (key == PredictedPfmManager.ERVNAME)
            {
                return lMvvAndVcPredicatedPfmTool;
            }
            else if (key == PredictedPfmManager.ICNAME)
            {
                return lMvvAndVcPredicatedPfmTool;
            }


            // Null remains the result for an unlisted key. It is also the result for PEF, FEF25,
            // FEF50, FEF75 and MMEF when ethnicity is outside 1 to 5; for example, PEF with
            // ethnicity 0 gets no tool.
            object lEntity = null;
            if (key == PredictedPfmManager.FVCNAME)
            {
                lEntity = lGLI2012PredicatedPfmTool;
            }
            else if (key == PredictedPfmManager.FEV1NAME)
            {
                lEntity = lGLI2012PredicatedPfmTool;
            }
            else if (key == PredictedPfmManager.FEV1PERNAME)
            {
                lEntity = lGLI2012PredicatedPfmTool;
            }
            else if (key == PredictedPfmManager.PEFNAME)
            {
                if (ethnicity == 1)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 2)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 3)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 4)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 5)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
            }
            else if (key == PredictedPfmManager.FEF25NAME)
            {
                // FEF25 is the only flow key whose ethnicity 3 and 4 go to
                // DomesticPredicatedPfmTool rather than JianWH2017PredicatedPfmTool.
                if (ethnicity == 1)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 2)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 3)
                {
                    lEntity = lDomesticPredicatedPfmTool;
                }
                else if (ethnicity == 4)
                {
                    lEntity = lDomesticPredicatedPfmTool;
                }
                else if (ethnicity == 5)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
            }
            else if (key == PredictedPfmManager.FEF50NAME)
            {
                if (ethnicity == 1)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 2)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 3)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 4)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 5)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
            }
            else if (key == PredictedPfmManager.FEF75NAME)
            {
                if (ethnicity == 1)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 2)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 3)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 4)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 5)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
            }
            else if (key == PredictedPfmManager.MMEFNAME)
            {
                if (ethnicity == 1)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 2)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
                else if (ethnicity == 3)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 4)
                {
                    lEntity = lJianWH2017PredicatedPfmTool;
                }
                else if (ethnicity == 5)
                {
                    lEntity = lERS93PredicatedPfmTool;
                }
            }
            return lEntity;

        }

        /// <summary>
        /// 获得预计值接口类
        /// </summary>
        /// <param name="sex"></param>
        /// <param name="age"></param>
        /// <param name="height"></param>
        /// <param name="weight"></param>
        /// <param name="patientId"></param>
        /// <param name="type"></param>
        /// <param name="ethnicity"></param>
        /// <returns></returns>
        public PredictedPfmAPIModel GetPredicatedPfm(int sex,int age,double height, double weight, String patientId, int type, int ethnicity)
        {
            // Walks every public property of the new model. A name ending in "Lln" is filled from
            // the LLN equation of the stripped key; any other name is filled from the
            // predicted-value equation of the whole upper-cased name. Names with no tool, such as
            // AlgorithmName, PatientId, VcMax or Fev1pvcMax, match no GetEntity key and keep
            // whatever is set before or after the loop. Nothing here catches exceptions, so a
            // failing equation call escapes to the caller.
            var lPredictedPfm = new PredictedPfmAPIModel();
            Func<String, int> lConventToInt = data => { int lValue; return int.TryParse(data, out lValue) ? int.Parse(data) : 0; };

            object lEntity = null;
            // These three fields are assigned before the loop, and the loop's lookup finds no tool
            // for their names, so they keep these values. The label is the same for every type and
            // ethnicity.
            lPredictedPfm.AlgorithmName = "GLI 2012*";
            lPredictedPfm.AlgorithmType = type;
            lPredictedPfm.Ethnicity = ethnicity;

            var lProperties = lPredictedPfm.GetType().GetProperties();
            foreach (var lItem in lProperties)
            {
                if (lItem != null)
                {
                    // For example, "FvcLln" gives key "FVC" and method "GetFVCLLN"; "Fev1perLln"
                    // gives "FEV1PER" and "GetFEV1PERLLN".
                    if (lItem.Name.EndsWith("Lln"))
                    {
                        var k = lItem.Name.Remove(lItem.Name.Length - "Lln".Length).ToUpper();
                        var nextMethodName = "Get" + k + "LLN";
                        lEntity = GetEntity(type, k, ethnicity);
                        if (lEntity != null)
                        {
                            var lDetail = lEntity.GetType().GetMethod(nextMethodName);
                            if (lDetail != null)
                            {
                                object result = null;
                                // A four-parameter method whose fourth parameter type has the same
                                // simple name as GLI2012PredicatedPfmTool.Race receives the race.
                                // Any other four-parameter method receives weight, and any other
                                // count receives sex, age and height. A method whose real
                                // signature differs from the chosen argument list makes Invoke
                                // throw.
                                if (lDetail.GetParameters().Length == 4)
                                {
                                    if (typeof(GLI2012PredicatedPfmTool.Race).Name == lDetail.GetParameters()[3].ParameterType.Name)
                                    {
                                        // The integer ethnicity is cast straight to the enum, so
                                        // its numbering must line up with Race; C# does not reject
                                        // an undefined value in this cast.
                                        var race = (GLI2012PredicatedPfmTool.Race)ethnicity;
                                        result = lDetail.Invoke(null, new Object[] { sex, age, height, race });
                                    }
                                    else
                                    {
                                        result = lDetail.Invoke(null, new Object[] { sex, age, height, weight });
                                    }
                                }
                                else
                                {
                                    result = lDetail.Invoke(null, new Object[] { sex, age, height });
                                }
                                // Nullable, so an LLN whose equation returns null or non-numeric
                                // text is stored as null, while a predicted value in the same
                                // situation becomes 0.
                                int? retValue = null;
                                double dResult;
                                if (result != null && double.TryParse(result.ToString(), out dResult))
                                {
                                    // For FEV1PER, a JianWH2017 result is rounded to one decimal
                                    // and multiplied by 10, and any other tool's result is rounded
                                    // to three decimals and multiplied by 1000. So GLI's 0.7236
                                    // becomes 0.724 and then 724, and JianWH2017's 72.36 becomes
                                    // 72.4 and then 724.
                                    if (k.ToUpper() == FEV1PERNAME)
                                    {
                                        Double calFumula;
                                        if (lEntity is JianWH2017PredicatedPfmTool)
                                        {
                                            calFumula = Math.Round(double.Parse(result.ToString()), 1, MidpointRounding.AwayFromZero) * 10;

                                        }
                                        else
                                        {
                                            calFumula = Math.Round(double.Parse(result.ToString()), 3, MidpointRounding.AwayFromZero) * 1000;
                                        }

                                        // The second rounding removes binary residue from the
                                        // multiplication, so a product such as 723.9999999 is
                                        // stored as 724.
                                        retValue = (int)Math.Round(calFumula, 0, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        // Other LLNs keep two decimals at a scale of 100: 3.456
                                        // rounds to 3.46 and is stored as 346.
                                        var calFumula = Math.Round(double.Parse(result.ToString()), 2, MidpointRounding.AwayFromZero) * 100;
                                        retValue = (int)Math.Round(calFumula, 0, MidpointRounding.AwayFromZero);
                                    }
                                }
                                // The property is written only when a tool and a matching method
                                // were found; otherwise it keeps its default.
                                lItem.SetValue(lPredictedPfm, retValue, null);
                            }
                        }
                    }
                    else
                    {
                        // For example, property "Fvc" calls GetFVCPredicatedValue and "Pef" calls
                        // GetPEFPredicatedValue.
                        var k = "Get" + lItem.Name.ToUpper() + "PredicatedValue";
                        lEntity = GetEntity(type, lItem.Name.ToUpper(), ethnicity);
                        if (lEntity != null)
                        {
                            var lDetail = lEntity.GetType().GetMethod(k);
                            if (lDetail != null)
                            {
                                object result = null;
                                if (lDetail.GetParameters().Length == 4)
                                {
                                    if (typeof(GLI2012PredicatedPfmTool.Race).Name == lDetail.GetParameters()[3].ParameterType.Name)
                                    {
                                        var race = (GLI2012PredicatedPfmTool.Race)ethnicity;
                                        result = lDetail.Invoke(null, new Object[] { sex, age, height, race });
                                    }
                                    else
                                    {
                                        result = lDetail.Invoke(null, new Object[] { sex, age, height, weight });
                                    }
                                }
                                else
                                {
                                    result = lDetail.Invoke(null, new Object[] { sex, age, height });
                                }

                                int retValue = 0;
                                double dResult;
                        
                                if (result != null && double.TryParse(result.ToString(),out dResult)) 
                                {
                                    var resultStr = double.Parse(result.ToString());
                                    if (lItem.Name.ToUpper() == FEV1PERNAME)
                                    {
                                        // Predicted FEV1PER is rounded to two decimals before
                                        // being scaled by 1000. It therefore uses the same
                                        // three-digit scale as its LLN, but the last digit is
                                        // always 0: 0.7236 becomes 0.72 and then 720.
                                        retValue = (int)Math.Round(Math.Round(resultStr, 2, MidpointRounding.AwayFromZero) * 1000, 0, MidpointRounding.AwayFromZero);
                                    }
                                    else
                                    {
                                        // Other predicted values are multiplied by 100 and rounded
                                        // once: 3.456 becomes 345.6 and then 346.
                                        retValue = (int) Math.Round(resultStr*100, 0, MidpointRounding.AwayFromZero);
                                    }
                                    
                                }
                                lItem.SetValue(lPredictedPfm, retValue, null);
                            }
                        }

                    }
                }
            }

            // int.Parse throws on a null or non-integer patientId, and the exception reaches the
            // caller because nothing here catches it.
            lPredictedPfm.PatientId = int.Parse(patientId);
            lPredictedPfm.Time = ToolManager.ConvertToTimeStamp(System.DateTime.Now);
            // Fev1pvcMax and VcMax have no tool of their own, so they take copies of the FEV1PER
            // and FVC values and LLNs. This must come after the loop, which fills the sources.
            lPredictedPfm.Fev1pvcMax = lPredictedPfm.Fev1per;
            lPredictedPfm.VcMax = lPredictedPfm.Fvc;

            lPredictedPfm.Fev1pvcMaxLln = lPredictedPfm.Fev1perLln;
            lPredictedPfm.VcMaxLln = lPredictedPfm.FvcLln;
            return lPredictedPfm;
        }
         
        /// <summary>
        /// 获得关于预计值的model
        /// </summary>
        /// <param name="sex"></param>
        /// <param name="age"></param>
        /// <param name="height"></param>
        /// <param name="weight"></param>
        /// <param name="patientId"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public PredictedPfm GetModelPredictedPfm(int sex, int age, double height, double weight, String patientId, int type, int ethnicity)
        {
            // Builds the API model and copies it into a PredictedPfm with ToolManager.ModelCopy.
            // Exceptions from GetPredicatedPfm, such as one from a non-numeric patientId, pass
            // through unchanged.
            var lPredictedPfm = new PredictedPfm();
            var lPredicatedPfmAPIModel = GetPredicatedPfm(sex, age, height, weight, patientId, type, ethnicity);
            ToolManager.ModelCopy(lPredicatedPfmAPIModel, lPredictedPfm);
            return lPredictedPfm;
        }


        /// <summary>
        /// 获得LLns
        /// </summary>
        /// <param name="sex"></param>
        /// <param name="age"></param>
        /// <param name="height"></param>
        /// <param name="weight"></param>
        /// <returns></returns>
        public FvcPfmRecordAPIModel GetLLNs(int sex, int age, double height, double weight, int type, int ethnicity)
        {
            // Repeats the LLN lookup from GetPredicatedPfm over the properties of
            // FvcPfmRecordAPIModel. It uses each property name directly as the key, with no "Lln"
            // suffix to strip, and stores rounded decimal strings instead of scaled integers. Any
            // exception raised inside the try, including one from an invoked equation, is written
            // to the console and makes the whole result null.
            var lFunctionalResiduCapacity = new FvcPfmRecordAPIModel();
            object lEntity = null;
            try
            {
                var lProperties = lFunctionalResiduCapacity.GetType().GetProperties();
                foreach (var item in lProperties)
                {
                    var k = "Get" + item.Name.ToUpper() + "LLN";
                    lEntity = GetEntity(type, item.Name.ToUpper(), ethnicity);
                    if (lEntity != null)
                    {
                        var lDetail = lEntity.GetType().GetMethod(k);
                        if (lDetail != null)
                        {
                            object result = null;
                            if (lDetail.GetParameters().Length == 4)
                            {
                                if (typeof(GLI2012PredicatedPfmTool.Race).Name == lDetail.GetParameters()[3].ParameterType.Name)
                                {
                                    var race = (GLI2012PredicatedPfmTool.Race)ethnicity;
                                    result = lDetail.Invoke(null, new Object[] { sex, age, height, race });
                                }
                                else
                                {
                                    result = lDetail.Invoke(null, new Object[] { sex, age, height, weight });
                                }
                            }
                            else
                            {
                                result = lDetail.Invoke(null, new Object[] { sex, age, height });
                            }

                            // An empty string, not null, marks a value whose equation returned
                            // null or non-numeric text.
                            var retValue = "";
                            double dResult;
                            if (result != null && double.TryParse(result.ToString(), out dResult))
                            {
                                if (item.Name.ToUpper() == FEV1PERNAME)
                                {
                                    // FEV1PER is scaled as in GetPredicatedPfm and rounded to a whole
                                    // number: GLI's 0.7234 times 1000 and JianWH2017's 72.34 times 10
                                    // both become "723". Others keep two decimals, so 3.456 becomes "3.46".
                                    retValue = (Math.Round(double.Parse(result.ToString()) * (lEntity is JianWH2017PredicatedPfmTool ? 10 : 1000), 0, MidpointRounding.AwayFromZero)).ToString();
                                }
                                else
                                {
                                    retValue = (Math.Round(double.Parse(result.ToString()), 2, MidpointRounding.AwayFromZero)).ToString();
                                }
                            }
                            item.SetValue(lFunctionalResiduCapacity, retValue, null);
                        }
                    }
                }
                // As in GetPredicatedPfm, the two max fields copy FEV1PER and FVC after the loop
                // has filled them.
                lFunctionalResiduCapacity.Fev1pvcMax = lFunctionalResiduCapacity.Fev1per;
                lFunctionalResiduCapacity.VcMax = lFunctionalResiduCapacity.Fvc;
                return lFunctionalResiduCapacity;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }


        /// <summary>
        /// 通用方法
        /// </summary>
        /// <typeparam name="T1"></typeparam>
        /// <typeparam name="T2"></typeparam>
        /// <param name="optimunPfm"></param>
        /// <param name="predicatedPfm"></param>
        /// <returns></returns>
        public T2 GetInspectionResult<T1, T2>(T1 optimunPfm, PredictedPfmAPIModel predicatedPfm)
        {
            int lIntValue;
            // T2 is built through its parameterless constructor. When either input is null, this
            // empty instance is returned as it is. Otherwise each "Best*" property is copied from
            // the same-named measured property through ToolManager.SetModel. Each "*Zscore"
            // property gets a z-score computed from the measured value, the predicted value and
            // the LLN of that name.
            var lInspectionResult = Activator.CreateInstance<T2>();
            var lProperties = lInspectionResult.GetType().GetProperties();
            if(optimunPfm != null && predicatedPfm != null)
            {
                foreach (var item in lProperties)
                {
                    if (item != null)
                    {
                        if (item.Name.StartsWith("Best"))
                        {
                            // BestFvc reads "Fvc" from the measured model, BestFet reads "FET",
                            // and BestEv reads "Vexp".
                            var lProName = item.Name.Substring("Best".Length);
                            if (lProName == "Fet")
                            {
                                lProName = "FET";
                            }
                            if (lProName == "Ev")
                            {
                                lProName = "Vexp";
                            }
                            var lOptimunProperty = optimunPfm.GetType().GetProperty(lProName);
                            ToolManager.SetModel(item, lOptimunProperty, lInspectionResult, optimunPfm);
                        }
                        else if (item.Name.EndsWith("Zscore"))
                        {
                            int? zScore = null;
                            var lTFName = item.Name.Remove(item.Name.Length - "Zscore".Length);
                            // For example, "Fev1Zscore" needs "Fev1" on both models and "Fev1Lln"
                            // on the predicted model. If any of the three properties is missing,
                            // zScore stays null.
                            var tLlnProperty = item.Name.Remove(item.Name.Length - "Zscore".Length) + "Lln";

                            var lPredicatedLlnProperty = predicatedPfm.GetType().GetProperty(tLlnProperty);
                            var lPredictedPfmProperty = predicatedPfm.GetType().GetProperty(lTFName);
                            var lOptimunPfmProperty = optimunPfm.GetType().GetProperty(lTFName);
                            if (lPredicatedLlnProperty != null && lPredictedPfmProperty != null && lOptimunPfmProperty != null)
                            {
                                var lPredictedLlnValue = lPredicatedLlnProperty.GetValue(predicatedPfm, null);
                                var lPredictedValue = lPredictedPfmProperty.GetValue(predicatedPfm, null);
                                var lOptimunValue = lOptimunPfmProperty.GetValue(optimunPfm, null);
                                // All three values must print as integers, whether they are stored
                                // as numbers or strings; lIntValue is only a parse target.
                                if (lPredictedLlnValue != null && int.TryParse(lPredictedLlnValue.ToString(), out lIntValue)
                                    && lPredictedValue != null && int.TryParse(lPredictedValue.ToString(), out lIntValue)
                                    && lOptimunValue != null && int.TryParse(lOptimunValue.ToString(), out lIntValue))
                                {

                                    double lCalValue = 0;
                                    var lDumpValue = int.Parse(lPredictedValue.ToString());
                                    var lActualValue = int.Parse(lOptimunValue.ToString());
                                    // A predicted value or LLN of zero leaves zScore null, which
                                    // keeps zero out of the divisor built from them.
                                    if (lDumpValue != 0 && int.Parse(lPredictedLlnValue.ToString()) != 0)
                                    {
                                        if (lTFName.ToUpper() == FEV1PERNAME || lTFName.ToUpper() == FEV1PVCMAX)
                                        {
                                            // An FEV1PER-type LLN is on the 1000 scale. It is cut
                                            // to whole tens by multiplying by 0.1, rounding, and
                                            // multiplying by 10 again. For predicted 720, LLN 654
                                            // and measured 700, the rounded LLN is 650 and the
                                            // divisor is 70, giving 1645*(700-720)/70 = -470. For
                                            // FEV1PVCMAX, the measured value is multiplied by 10
                                            // first.
                                            lCalValue = Math.Round((int.Parse(lPredictedLlnValue.ToString()))*0.1, 0, MidpointRounding.AwayFromZero);
                                            if (lTFName.ToUpper() == FEV1PVCMAX)
                                            {
                                                lActualValue = lActualValue * 10;
                                            }
                                            // When the predicted value equals the rounded LLN, the
                                            // fixed 0.005 replaces a zero divisor.
                                            if ((double)lDumpValue - lCalValue * 10 == 0)
                                            {
                                                zScore = (int)Math.Round((1645 * ((double)lActualValue - (double)lDumpValue)) / (0.005), 0, MidpointRounding.AwayFromZero);
                                            }
                                            else
                                            {
                                                zScore = (int)Math.Round((1645 * ((double)lActualValue - (double)lDumpValue)) / ((double)lDumpValue - lCalValue * 10), 0, MidpointRounding.AwayFromZero);
                                            }
                                        }
                                        else
                                        {
                                            // Here the LLN round trip of times 0.01, two decimals
                                            // and times 100 returns the same integer. For
                                            // predicted 400, LLN 320 and measured 360, the result
                                            // is 1645*(-40)/80 = -822.5, which rounds away from
                                            // zero to -823.
                                            lCalValue = Math.Round((int.Parse(lPredictedLlnValue.ToString())) * 0.01, 2, MidpointRounding.AwayFromZero);
                                            if ((double)lDumpValue - lCalValue * 100 == 0)
                                            {
                                                zScore = (int)Math.Round((1645 * ((double)lActualValue - (double)lDumpValue)) / (0.005), 0, MidpointRounding.AwayFromZero);
                                            }
                                            else
                                            {
                                                zScore = (int)Math.Round((1645 * ((double)lActualValue - (double)lDumpValue)) / ((double)lDumpValue - lCalValue * 100), 0, MidpointRounding.AwayFromZero);
                                            }
                                        }
                                    }
                                }
                            }
                            ToolManager.SetModel(item, zScore, lInspectionResult, optimunPfm);
                        }
                    }
                }
            }
            return lInspectionResult;
        }
        /// <summary>
        /// 计算FVC检查结果
        /// </summary>
        /// <param name="optimunPfm"></param>
        /// <param name="predicatedPfm"></param>
        /// <returns></returns>
        public FvcInspectionResultAPIModel GetFvcInspectionResult(FvcPfmRecordAPIModel optimunPfm,PredictedPfmAPIModel predicatedPfm)
        {
            return GetInspectionResult<FvcPfmRecordAPIModel, FvcInspectionResultAPIModel>(optimunPfm,predicatedPfm);
        }
        /// <summary>
        /// 计算MVV检查结果
        /// </summary>
        /// <param name="optimunPfm"></param>
        /// <param name="predicatedPfm"></param>
        /// <returns></returns>
        public MvvInspectionResultAPIModel GetMvvInspectionResult(MvvRawPfmRecordAPIModel optimunPfm, PredictedPfmAPIModel predicatedPfm)
        {
            // Same generic routine as the FVC case; the type arguments alone decide which Best and
            // Zscore properties are filled.
            return GetInspectionResult<MvvRawPfmRecordAPIModel, MvvInspectionResultAPIModel>(optimunPfm, predicatedPfm);
        }
        /// <summary>
        /// 计算VC检查结果
        /// </summary>
        /// <param name="optimunPfm"></param>
        /// <param name="predicatedPfm"></param>
        /// <returns></returns>
        public VcInspectionResultAPIModel GetVcInspectionResult(VcRawPfmRecordAPIModel optimunPfm, PredictedPfmAPIModel predicatedPfm)
        {
            return GetInspectionResult<VcRawPfmRecordAPIModel, VcInspectionResultAPIModel>(optimunPfm, predicatedPfm);
        }
        

         
        /// <summary>
        /// 获得zscore测试值
        /// </summary>
        /// <param name="fvc"></param>
        /// <returns></returns>
        public FvcPfmRecordAPIModel GetZscorePfm(FvcInspectionResultAPIModel fvc)
        {
            // Converts an inspection result back into a record. For each "XZscore" property with a
            // non-null value and a matching "X" property on FvcPfmRecordAPIModel,
            // ToolManager.SetModel copies it across.
            if (fvc == null)
            {
                return null;
            }
            var lProperties = fvc.GetType().GetProperties();
            var lCount = 0;
            var lFvcPfmRecordApiModel = new FvcPfmRecordAPIModel();
            foreach (var item in lProperties)
            {
                if (item.Name.EndsWith("Zscore"))
                {
                    var lTName = item.Name.Remove(item.Name.Length - "Zscore".Length);
                    var lZscorePfm = item.GetValue(fvc, null);
                    var lLlnsPfmProperty = lFvcPfmRecordApiModel.GetType().GetProperty(lTName);
                    if (lLlnsPfmProperty != null && lZscorePfm != null)
                    {
                        lCount++;
                        ToolManager.SetModel(lLlnsPfmProperty, item, lFvcPfmRecordApiModel, fvc);
                    }
                }
            }
            // Null rather than an empty record is returned when no z-score was copied, so callers
            // can tell "no z-scores" apart from a record with blank fields.
            if (lCount == 0)
            {
                lFvcPfmRecordApiModel = null;
            }
            return lFvcPfmRecordApiModel;
         
        }



        /// <summary>
        /// 计算FVC肺功能Zscore
        /// </summary>
        /// <param name="optimunPfm"></param>
        /// <param name="predicatedPfm"></param>
        /// <param name="sex"></param>
        /// <param name="age"></param>
        /// <param name="height"></param>
        /// <param name="weight"></param>
        /// <returns></returns>
        public FvcPfmRecordAPIModel GetZscorePfm(FvcPfmRecordAPIModel optimunPfm, PredictedPfmAPIModel predicatedPfm,int sex, int age, double height, double weight, int type, int ethnicity)
        {
            int measuredFvc;
            // Measured FVC must be integer text, otherwise the method returns null before any work
            // is done.
            if (optimunPfm == null || predicatedPfm == null || !int.TryParse(optimunPfm.Fvc, out measuredFvc))
            {
                return null;
            }


            // Both FEV1PER values are brought from the 1000 scale to whole percent, so 723 becomes
            // 72 and 720 becomes 72. This parse runs outside the try block, so non-integer
            // measured Fev1per text throws to the caller.
            var measuredFev1Per = Math.Round(int.Parse(optimunPfm.Fev1per) * 0.1, 0, MidpointRounding.AwayFromZero);
            var predictedFev1Per = Math.Round((predicatedPfm.Fev1per) * 0.1, 0, MidpointRounding.AwayFromZero);

            var lZscore = new FvcPfmRecordAPIModel();
            object lEntity = null;

            // Fallback used when the predicted model has no usable stored LLN for a property. It
            // recomputes the LLN from the equation and derives the z-score from it. It returns an
            // empty string whenever a tool, method, number or nonzero value is missing. It also
            // reassigns the lEntity variable declared outside it.
            Func<PropertyInfo, string> lCalbackZscore = (item) =>
            {
                double zscore;
                var lDetailName = "Get" + item.Name.ToUpper() + "LLN";
                lEntity = GetEntity(type, item.Name.ToUpper(), ethnicity);
                String zScoreText = "";

                if (lEntity != null)
                {
                    var lDetail = lEntity.GetType().GetMethod(lDetailName);
                    if (lDetail != null)
                    {
                        object result = null;
                        if (lDetail.GetParameters().Length == 4)
                        {
                            if (typeof(GLI2012PredicatedPfmTool.Race).Name == lDetail.GetParameters()[3].ParameterType.Name)
                            {
                                var race = (GLI2012PredicatedPfmTool.Race)ethnicity;
                                result = lDetail.Invoke(null, new Object[] { sex, age, height, race});
                            }
                            else
                            {
                                result = lDetail.Invoke(null, new Object[] { sex, age, height, weight });
                            }
                        }
                        else
                        {
                            result = lDetail.Invoke(null, new Object[] { sex, age, height });
                        }
                        if (result != null && double.TryParse(result.ToString(),out zscore))
                        {
                            var lLLNValue = double.Parse(result.ToString());
                            // An LLN of zero produces an empty string, because the z-score
                            // formulas divide by the gap to the LLN.
                            if (lLLNValue != 0)
                            {
                                if (item.Name.ToUpper() == FEV1PERNAME)
                                {
                                    // The equation output is taken as a percentage (GLI's 0.7234
                                    // times 100), rounded to a whole number and compared directly
                                    // with predictedFev1Per.
                                    lLLNValue = Math.Round(lEntity is JianWH2017PredicatedPfmTool ? lLLNValue : lLLNValue * 100, 0, MidpointRounding.AwayFromZero);
                                    if (predictedFev1Per != 0 && lLLNValue != 0)
                                    {
                                        if (predictedFev1Per != lLLNValue)
                                        {
                                            // For measured 70, predicted 72 and LLN 65, this gives
                                            // 1645*(-2)/7 = -470. The value is converted to text
                                            // without rounding.
                                            var lResult = 1645 * (measuredFev1Per - predictedFev1Per) / (predictedFev1Per - lLLNValue);
                                            zScoreText = lResult.ToString();
                                        }
                                        else
                                        {
                                            var lResult = 1645 * (measuredFev1Per - predictedFev1Per) / (0.005);
                                            zScoreText = lResult.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    //fvc or fev1
                                    var lActualValueProperty = GetPropertyValue(optimunPfm, item.Name);
                                    var lPredictedValueProperty = GetPropertyValue(predicatedPfm, item.Name);

                                    if (lActualValueProperty != null && lPredictedValueProperty != null 
                                        && double.TryParse(lActualValueProperty.ToString(),out zscore)
                                        && double.TryParse(lPredictedValueProperty.ToString(),out zscore))
                                    {
                                        var lActValue = double.Parse(lActualValueProperty.ToString());
                                        var lPedValue = double.Parse(lPredictedValueProperty.ToString());

                                        // The LLN is kept to two decimals and compared at the 100
                                        // scale: 3.2 becomes 320 and is set against the stored
                                        // predicted integer and the measured value as it stands.
                                        lLLNValue = Math.Round(lLLNValue, 2, MidpointRounding.AwayFromZero);
                                        // A measured or predicted value of zero leaves the text
                                        // empty.
                                        if (lActValue != 0 && lPedValue != 0)
                                        {
                                            if (lPedValue != lLLNValue * 100)
                                            {
                                                var lResult = 1645 * (lActValue - lPedValue) / (lPedValue - lLLNValue * 100);
                                                zScoreText = lResult.ToString();
                                            }
                                            else
                                            {
                                                var lResult = 1645 * (lActValue - lPedValue) / (0.005);
                                                zScoreText = lResult.ToString();
                                            }
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                }
                return zScoreText;
            };
            try
            {

                // For each property X of the new record that has an "XLln" partner on the
                // predicted model, the z-score is computed from the stored LLN. If that LLN is
                // null, empty or non-numeric, the fallback is used instead. The default "0" stays
                // when the stored-LLN path cannot finish. Properties without an "XLln" partner are
                // never written.
                var lProperties = lZscore.GetType().GetProperties();
                foreach (var item in lProperties)
                {
                    var lResult = "0";
                    var lpredictedLLNItem = predicatedPfm.GetType().GetProperty(item.Name + "Lln");
                    if (lpredictedLLNItem != null)
                    {
                        var lllnValue = lpredictedLLNItem.GetValue(predicatedPfm, null);
                        // An empty LLN for VcMax or Fev1pvcMax falls back to FvcLln or Fev1perLln
                        // respectively.
                        if (lllnValue == null || string.IsNullOrEmpty(lllnValue.ToString()))
                        {
                            if (item.Name.ToUpper() == VCMAXNAME) {
                                lllnValue = predicatedPfm.FvcLln;
                            }else if( item.Name.ToUpper() == FEV1PVCMAX){
                                lllnValue = predicatedPfm.Fev1perLln;
                            }
                        }

                        double result;
                        if (lllnValue != null && double.TryParse(lllnValue.ToString(), out result))
                        {
                            var lLLNValue = 0.0;
                            if (item.Name.ToUpper() == FEV1PERNAME || item.Name.ToUpper() == FEV1PVCMAX)
                            {
                                // 1000-scale LLNs are multiplied by 0.1 (654 becomes 65.4, rounded
                                // below to 65) and others by 0.01 (320 becomes 3.2).
                                lLLNValue = double.Parse(lllnValue.ToString()) * 0.1;
                            }
                            else
                            {
                                lLLNValue = double.Parse(lllnValue.ToString()) * 0.01;
                            }
                            if (lLLNValue != 0)
                            {
                                if (item.Name.ToUpper() == FEV1PERNAME || item.Name.ToUpper() == FEV1PVCMAX)
                                {
                                    lLLNValue = Math.Round(lLLNValue, 0, MidpointRounding.AwayFromZero);
                                    // If the predicted value equals the LLN, this path leaves "0",
                                    // whereas the fallback divides by 0.005 instead.
                                    if (predictedFev1Per != lLLNValue)
                                    {
                                        if (item.Name.ToUpper() == FEV1PERNAME)
                                        {
                                            lResult = (1645 * (measuredFev1Per - predictedFev1Per) / (predictedFev1Per - lLLNValue)).ToString();
                                        }
                                        else if( item.Name.ToUpper() == FEV1PVCMAX)
                                        {
                                            // The measured Fev1pvcMax is parsed as it stands and
                                            // compared in whole percent, without the tenfold
                                            // reduction applied to measured Fev1per. Non-numeric
                                            // text throws and is caught below, which makes the
                                            // whole result null.
                                            var lActualValue = GetPropertyValue(optimunPfm,item.Name);
                                            if( lActualValue != null)
                                            {
                                                var lLiActValue = double.Parse(lActualValue.ToString());
                                                lResult = (1645 * (lLiActValue - predictedFev1Per) / (predictedFev1Per - lLLNValue)).ToString();
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    var lActualValue = GetPropertyValue(optimunPfm,item.Name);
                                    var lPreditedValue = GetPropertyValue(predicatedPfm, item.Name);

                                    if (lActualValue != null && lPreditedValue != null)
                                    {
                                        var lVcMax = lActualValue.ToString();
                                        var lLiliActValue = lPreditedValue.ToString();

                                        // For predicted 400, LLN 320 and measured "360", the
                                        // result is 1645*(-40)/80 = "-822.5", left unrounded. If
                                        // the predicted value equals the LLN times 100, "0" stays.
                                        if (double.Parse(lLiliActValue) != lLLNValue *100)
                                        {
                                            lResult = (1645 * (double.Parse(lVcMax) - double.Parse(lLiliActValue)) / (double.Parse(lLiliActValue) - lLLNValue * 100)).ToString();
                                        }
                                    }
                                }
                            }
                        }else
                        {
                            lResult = lCalbackZscore(item);
                        }
                        item.SetValue(lZscore, lResult, null);
                    }
                }
                return lZscore;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return null;
            }
        }



        /// <summary>
        /// Finds a public property by exact, case-sensitive name and returns its value. It returns
        /// null when no property matches or when the value itself is null. A null obj throws.
        /// </summary>
        private object GetPropertyValue(object obj, String name)
        {
            var lType = obj.GetType();
            var lProperties = lType.GetProperties();
            foreach (var item in lProperties)
            {
                if (item.Name == name)
                {
                    return item.GetValue(obj, null);
                }
            }
            return null;
        }
    }
}
