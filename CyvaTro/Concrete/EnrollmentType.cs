/*
 * Base for every enrollment type; [InheritedExport] makes MEF export each subclass as
 * EnrollmentType. Subclasses name the TOT, ORI and DAI, the validation, the modes and the pages.
 * They may also override lifecycle hooks for pre-initialization, initialization, import,
 * submission, finalizing and closing, most of whose defaults do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;

using CyvaTro.Abstract;
using CyvaTro.Efts;
using CyvaTro.Efts.Enums;
using CyvaTro.Efts.Serialization;
using CyvaTro.Models;

namespace CyvaTro.Concrete;

[InheritedExport]
public abstract class EnrollmentType
{
    /// <summary>
    /// TOT is read inside the base constructor, so a derived override runs before the derived
    /// constructor body and must not rely on state set there.
    /// </summary>
    protected EnrollmentType() => DefaultTOTs = new List<string> { TOT };
    [Import]
    public AdministrationSettings AdministrationSettings { get; set; }

    public abstract string Text { get; }

    public virtual bool CanDuplicate { get; } = true;

    [ImportMany(typeof(NavigationItem))]
    public IEnumerable<Lazy<NavigationItem, IOrderMetadata>> UnorderedNavigationItems { get; set; }

    /// <summary>
    /// Orders imported items by their Order metadata, creates each one via Lazy.Value, and builds a
    /// new array on every read.
    /// </summary>
    public IEnumerable<NavigationItem> AdditionalNavigationItems => UnorderedNavigationItems
        .OrderBy(x => x.Metadata.Order)
        .Select(navigationItem => navigationItem.Value)
        .ToArray();

    public abstract string ValidationFileName { get; }

    public virtual IEnumerable<string> DefaultTOTs { get; set; }

    public virtual Dictionary<string, string> ImportCustomFields { get; set; } = [];

    public abstract string TOT { get; }

    public abstract string ORI { get; }

    public abstract string DAI { get; }

    public abstract Validation TotValidation { get; }

    public Validation Validation { get; set; }

    public abstract IEnumerable<EnrollmentMode> EnrollmentModes { get; }

    public abstract NavigationItem[] NavigationItems { get; }

    public virtual bool IsImport { get; set; }

    public virtual bool CanSelectEnrollmentMode => false;

    public virtual async Task<EnrollmentMode> SelectEnrollmentModeAsync()
    {
        await Task.CompletedTask;
        return null;
    }

    public EnrollmentMode SelectedEnrollmentMode { get; set; }

    public virtual string FirstPage { get; }

    /// <summary>
    /// False when the type has no modes; true as soon as any mode is visible.
    /// </summary>
    public virtual bool IsVisible => EnrollmentModes.Any(enrollmentMode => enrollmentMode.IsVisible);

    public virtual bool SaveOnStart { get; set; } = false;

    public virtual bool SaveOnClose => true;

    public virtual bool SubmitOnClose => false;

    public virtual bool ShowTOTCardScanLayoutsOnly => false;

    public virtual async Task<string[]> SubmitAsync(EftsFile eftsFile)
    {
        // The default returns an empty array without submitting anything.
        return await Task.FromResult(System.Array.Empty<string>());
    }

    public virtual async Task OnSubmitSuccess(EftsFile eftsFile)
    {
        await Task.CompletedTask;
    }

    public virtual void PreInitialize(EftsFile eftsFile, bool isNewEnrollment)
    {
    }

    public virtual void PreInitializeSettings(Station station)
    {
    }

    public virtual Task Initialize(EftsFile eftsFile)
    {
        // Writes TOT and ORI into the first Transaction field occurrence (DAI is not written
        // here), then lets each mode initialize in sequence.
        eftsFile[RecordType.Transaction, "TOT", 0, 0] = TOT;
        eftsFile[RecordType.Transaction, "ORI", 0, 0] = ORI;

        foreach (EnrollmentMode enrollmentMode in EnrollmentModes)
        {
            enrollmentMode.Initialize(eftsFile);
        }
        return Task.CompletedTask;
    }

    public virtual void Finalize(IEftsFileInfo eftsFileInfo)
    {
    }

    public virtual void Close(IEftsFileInfo eftsFileInfo)
    {
        // Clear type validation to avoid reuse issues
        Validation = null;
    }

    public virtual async Task<bool> Import(IEftsFileInfo eftsFileInfo)
    {
        await Task.CompletedTask;
        // The default import reports success without changing the file.
        return true;
    }

    public virtual EnrollmentType GetEnrollmentTypeInstance() => this;
}
