/*
 * Export formats with display labels, where Html shows as "Normal" and Datatable shows as "Data
 * Table".
 */
using System.ComponentModel.DataAnnotations;

namespace CyvaTro.Integration.Common.Enums
{
    public enum ExportType
    {
        [Display(Name = "Normal")]
        Html,

        [Display(Name = "Excel")]
        Excel,

        [Display(Name = "Data Table")]
        Datatable
    }
}
