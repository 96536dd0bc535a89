/*
 * Default strategy that turns a TextField into printed text; subclasses override Mnemonic,
 * Priority or GetDescription. GetText reads the field's value from the EFTS file, optionally swaps
 * it for its allowable-value description, then applies the field's Formatting. A "SingleLine"
 * format flattens line breaks, and a "[n]" format keeps one character.
 */
using CyvaTro.Efts;
using CyvaTro.Printing.Concrete;
using CyvaTro.Printing.Controls;
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using System.Windows;

namespace CyvaTro.Printing.CardPrinting.Abstract
{
  [InheritedExport]
  public class TextValue
  {
    [Import]
    public CardPrintSettings CardPrintSettings { get; set; }

    public virtual string Mnemonic { get; }

    public virtual int Priority => 10;

    public virtual bool IsFeature(TextField element, PrintingOptions printingOptions)
    {
      if (!CardPrintSettings.PrintDemographics)
        return false;

      // An empty Mnemonic accepts any field, so the base class acts as a catch-all whenever
      // demographics printing is on.
      if (string.IsNullOrEmpty(Mnemonic))
        return true;

      return element.Mnemonic == Mnemonic;
    }

    public virtual string GetText(TextField textField, EftsFile efts)
    {
      var text = GetValue(textField, efts);
      if (string.IsNullOrEmpty(text))
        return text;

      // May need descriptions from the EFT file (such as for HRI).
      if (textField.DisplayDescription)
      {
        text = GetDescription(textField, efts, text);
      }


      // Carriage returns become commas and line feeds become spaces, so "A\r\nB" prints as "A, B".
      if (textField.Formatting == "SingleLine")
      {
        text = text.Replace('\r', ',');
        text = text.Replace('\n', ' ');
        return text;
      }

      string pattern = @"\[(\d+)\]";
      // With Formatting "[2]", the value "SMITH" yields "I", and an index past the end yields an
      // empty string; formats without a bracketed number leave the text unchanged.
      if (!string.IsNullOrEmpty(textField.Formatting))
      {
        // Attempt to match the pattern.
        var match = Regex.Match(textField.Formatting, pattern, RegexOptions.None, TimeSpan.FromMilliseconds(100));

        // Check if the pattern matches.
        if (match.Success)
        {
          // Get the integer part and print it.
          var index = int.Parse(match.Groups[1].Value);
          if (index >= text.Length)
            return string.Empty;

          // Only want first character
          return text.Substring(index, 1);
        }
      }

      return text;
    }

    private string GetValue(TextField textField, EftsFile efts)
    {
      // A named column is looked up by name; without one, column 0 is used; with no mnemonic the
      // result is null, which GetText passes straight back.
      if (!string.IsNullOrEmpty(textField.Mnemonic) && !string.IsNullOrEmpty(textField.Column))
      {
        return efts[textField.Mnemonic, 0, textField.Column];
      }
      else if (!string.IsNullOrEmpty(textField.Mnemonic) && string.IsNullOrEmpty(textField.Column))
      {
        return efts[textField.Mnemonic, 0, 0];
      }
      return null;
    }

    public virtual string GetDescription(TextField textField, EftsFile efts, string text)
    {
      // Scans the allowable values for a key equal to the text; with no match the raw text is
      // printed.
      foreach (var item in efts.Validation[textField.Mnemonic, textField.Column].Values.AllowableValueCollection)
      {
        if (text == item.Key)
          return item.Description;
      }

      return text;
    }
  }
}
