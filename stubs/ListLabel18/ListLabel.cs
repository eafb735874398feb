// Stand-in for combit List & Label 18 (commercial report renderer, served by no registry).
// Only what Fennetro_Report_Viewer uses. It renders nothing; the sources carry no licence for
// List & Label, so Print always refuses after naming what it was handed on standard error.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;

namespace combit.ListLabel18
{
    public enum LlPrintMode { LL_PRINTMODE_SCREEN, lsShowPrintMonitor, lsTempFileName }
    public enum LlDialogMode { Office2003 }
    public enum LlUnits { LL_UNIT_MILLIMETER }
    public enum LlAutoMasterMode { lsmAutoMasterModeScanDataset }
    public enum LlProject { lsProjectList }
    public enum LlBoxType { lsBoxInvalid }
    public enum LlExportOption
    {
        lsExportOptionOutputName, lsExportOptionCopyCount, lsExportOptionIsoConformance, lsExportOptionPictureDpi,
        lsExportOptionJpegQuality, lsExportOptionFilename, lsExportOptionPathOnly
    }

    public class ExportOptions : Dictionary<LlExportOption, string>
    {
        public string Wert(LlExportOption option)
        {
            string s;
            return TryGetValue(option, out s) ? s : "";
        }
    }

    public class ListLabel : Component
    {
        public ListLabel(IContainer container)
        {
            container.Add(this);
        }

        public LlPrintMode AutoDestination { get; set; }
        public Stream AutoPrinterSettingsStream { get; set; }
        public Stream AutoProjectStream { get; set; }
        public bool AutoShowSelectFile { get; set; }
        public LlDialogMode DialogMode { get; set; }
        public string LicensingInfo { get; set; }
        public char LockNextChar { get; set; }
        public int MaxRTFVersion { get; set; }
        public char PhantomSpace { get; set; }
        public object PreviewControl { get; set; }
        public LlUnits Unit { get; set; }
        public bool UseHardwareCopiesForLabels { get; set; }
        public bool UseTableSchemaForDesignMode { get; set; }
        public LlAutoMasterMode AutoMasterMode { get; set; }
        public ExportOptions ExportOptions { get; } = new ExportOptions();
        public object DataSource { get; set; }
        public string DataMember { get; set; }

        public void Print(int userData, LlProject project, string projectFile, bool showFileSelect, LlPrintMode printMode,
            LlBoxType boxType, IntPtr window, string title, bool showPrintMonitor, string workingPath)
        {
            DataSet ds = DataSource as DataSet;
            string tabellen = ds == null ? "" : string.Join(" ", ds.Tables.Cast<DataTable>().Select(t => t.TableName + "=" + t.Rows.Count));
            Console.Error.WriteLine("List & Label stand-in: project '" + projectFile + "', target '"
                + Path.Combine(ExportOptions.Wert(LlExportOption.lsExportOptionPathOnly), ExportOptions.Wert(LlExportOption.lsExportOptionFilename))
                + "', format '" + ExportOptions.Wert(LlExportOption.lsExportOptionOutputName) + "' (" + printMode + "), tables: " + tabellen
                + "; refused: no List & Label licence");
            throw new InvalidOperationException("List & Label: no licence");
        }
    }
}
