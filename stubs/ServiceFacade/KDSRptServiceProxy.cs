// Stand-in for the report server's client proxy: keeps print page settings in memory and lists the custom functions loaded here.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using FarPoint.CalcEngine;
using Kingdee.BOS.KDSReportEntity;
using Kingdee.BOS.KDSReportEntity.OuterFunc.CustomFunc;

namespace Kingdee.BOS.KDS.ServiceFacade.KDServiceClient.Rpt
{
    public class KDSRptServiceProxy
    {
        /// <summary>
        /// Print page settings by sheet ID, shared by every proxy as a server's store would be.
        /// </summary>
        private static readonly ConcurrentDictionary<string, string> PrintPageSettings = new ConcurrentDictionary<string, string>();

        /// <summary>
        /// Every loaded FunctionInfo subclass other than the grid's own built-ins that can be
        /// created without arguments, its function name as Number.
        /// </summary>
        public List<CustomFuncData> GetCustomFuncDatas(KDSContext ctx)
        {
            Type baseType = typeof(FunctionInfo);
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a != baseType.Assembly && !a.IsDynamic)
                .SelectMany(a =>
                {
                    try
                    {
                        return a.GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException ex)
                    {
                        return ex.Types.Where(t => t != null).ToArray();
                    }
                })
                .Where(t => baseType.IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => new CustomFuncData { Number = ((FunctionInfo)Activator.CreateInstance(t)).Name })
                .ToList();
        }

        /// <summary>
        /// The settings last saved for the sheet, or null.
        /// </summary>
        public string LoadPrintPageSetting(string sheetId, bool flag)
        {
            PrintPageSettings.TryGetValue(sheetId, out string printSetting);
            return printSetting;
        }

        public void SavePrintPageSetting(string sheetId, string printSetting, bool flag)
        {
            PrintPageSettings[sheetId] = printSetting;
        }
    }
}
