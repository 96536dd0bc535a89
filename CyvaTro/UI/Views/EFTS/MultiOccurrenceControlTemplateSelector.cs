/*
 * Chooses the cell template for an InformationItem shown inside a MultiOccurrenceControl, from the
 * item's column validation. Field "MNU" always gets MiscNumberColumn; otherwise a column with
 * allowable values gets ComboBoxColumn, char type "D" gets DateColumn, and anything else gets
 * TextColumn. Outside that control the base selector decides.
 */
using CyvaTro.Efts.Standard;
using CyvaTro.UI.Helpers;
using System.Windows;
using System.Windows.Controls;

namespace CyvaTro.UI.Views.EFTS;

public class MultiOccurrenceControlTemplateSelector : DataTemplateSelector
{
    public DataTemplate TextColumn { get; set; }
    public DataTemplate ComboBoxColumn { get; set; }
    public DataTemplate DateColumn { get; set; }
    public DataTemplate MiscNumberColumn { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is InformationItem informationItem)
        { 
            if (VisualHelpers.FindAncestor<MultiOccurrenceControl>(container) is not null)
            {
                var columnValidation = informationItem.EftsFile.Validation.GetColumnValidation(informationItem);
                // Checked first so an "MNU" column with allowable values still gets the
                // prefix-and-number editor rather than a combo box.
                if (columnValidation.ParentValidation.Field == "MNU")
                {
                    return MiscNumberColumn;
                }

                if (columnValidation.Values?.AllowableValueCollection?.Count > 0)
                {
                    return ComboBoxColumn;
                }
                if (columnValidation.CharType == "D")
                {
                    return DateColumn;
                }

                return TextColumn;
            }
        }

        return base.SelectTemplate(item, container);
    }
}
