namespace ZALNETRO.Enums
{
    /// <summary>
    ///     Export formats
    /// </summary>
    public enum ExportFormatType
    {
        /// <summary>
        /// CSV
        /// </summary>
        Csv,

       
        /// <summary>
        /// XML
        /// </summary>
        Xml,

        /// <summary>
        /// VCF
        /// </summary>
        Vcf,

        
        /// <summary>
        /// PDF
        /// </summary>
        Pdf,

        /// <summary>
        /// XLSX
        /// </summary>
        Xlsx,

        /// <summary>
        /// HTML
        /// </summary>
        Html,
    }
}
