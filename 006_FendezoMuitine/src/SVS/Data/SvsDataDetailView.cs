/*
 * Wraps one SVS detail record as a row for ORM-bound grids. Each property reads straight from the
 * wrapped Source. Almost every setter is empty, so any value a grid writes back is discarded;
 * CommodityCode is the only setter that passes its value on to Source. The three SVS identifiers
 * come from the first entry in the record's SvsRelations and are turned into strings. Party and
 * quantity fields are shown through ToTitle.
 */
using System;
using System.Linq;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.SVS.Data;

public class SvsDataDetailView : Fendezo.Muitine.Core.Orm.OrmEntityRow
{
    /// <summary>
    /// Keeps the given record as Source, which every property getter then reads.
    /// </summary>
    public SvsDataDetailView(SvsDataDetail source)
    {
        Source = source; 
    }

    /// <summary>
    /// Leaves Source null; the SVS identifier getters and the null-conditional getters then return
    /// null.
    /// </summary>
    public SvsDataDetailView()
    {
    }

    public SvsDataDetail Source { get; private set; }

    /// <summary>
    /// Only the first relation counts, so any further relations are not shown. The result is null
    /// when Source is null, when SvsRelations is null or when it has no entries. The empty setter
    /// ignores any assigned value.
    /// </summary>
    public string SvsDocumentId
    {
        get => Source?.SvsRelations?.FirstOrDefault()?.SvsDocumentId.ToString();
        set { }
    }

    /// <summary>
    /// Follows the same first-relation rule as SvsDocumentId, including null when there are no
    /// relations.
    /// </summary>
    public string SvsLineId
    {
        get => Source?.SvsRelations?.FirstOrDefault()?.SvsLineId.ToString();
        set { }
    }

    /// <summary>
    /// Follows the same first-relation rule; the line number comes back as text, not as a number.
    /// </summary>
    public string SvsLineNo
    {
        get => Source?.SvsRelations?.FirstOrDefault()?.SvsLineNo.ToString();
        set { }
    }

    public string Type
    {
        get => Source.Type;
        set { }
    }
    public string Status
    {
        get => Source.Status;
        set { }
    }
    public string MdsDocumentId
    {
        get => Source.MdsDocumentId;
        set { }
    }
    public string MstStorageDocumentId
    {
        get => Source.MstStorageDocumentId;
        set { }
    }
    public string MstAlternateStorageDocumentId
    {
        get => Source.MstAlternateStorageDocumentId;
        set { }
    }
    public string MstReleaseDocumentId
    {
        get => Source.MstReleaseDocumentId;
        set { }
    }
    public string MstAlternateReleaseDocumentId
    {
        get => Source.MstAlternateReleaseDocumentId;
        set { }
    }
    public int MdsDocumentLineNo
    {
        get => Source.MdsDocumentLineNo;
        set { }
    }
    public string MstStorageLineId
    {
        get => Source.MstStorageLineId;
        set { }
    }
    public string MstAlternateStorageLineId
    {
        get => Source.MstAlternateStorageLineId;
        set { }
    }
    public string MstReleaseLineId
    {
        get => Source.MstReleaseLineId;
        set { }
    }
    public string MstAlternateReleaseLineId
    {
        get => Source.MstAlternateReleaseLineId;
        set { }
    }
    public string MstCommodityCode
    {
        get => Source.MstCommodityCode;
        set { }
    }
    /// <summary>
    /// This is the only property that writes through. The editable commodity code column in the
    /// detail list stores its edits here, and they go into the wrapped record.
    /// </summary>
    public string CommodityCode
    {
        get => Source.CommodityCode;
        set
        {
            Source.CommodityCode = value;
        }
    }

    public string Description
    {
        get => Source.Description;
        set { }
    }
    public string DeclarationCode
    {
        get => Source.DeclarationCode;
        set { }
    }
    public string DeclarationMrn
    {
        get => Source.DeclarationMrn;
        set { }
    }
    public DateTime DeclarationDate
    {
        get => Source.DeclarationDate;
        set { }
    }
    /// <summary>
    /// Null when Source or Owner is null, otherwise the ToTitle text of the owner.
    /// </summary>
    public string Owner
    {
        get => Source?.Owner?.ToTitle();
        set { }
    }
    public decimal Brutto
    {
        get => Source.Brutto;
        set { }
    }
    public decimal Netto
    {
        get => Source.Netto;
        set { }
    }
    /// <summary>
    /// Main, additional, MDS and package quantities all follow the same pattern: null when missing,
    /// otherwise the ToTitle text.
    /// </summary>
    public string MainQuantity
    {
        get => Source?.MainQuantity?.ToTitle();
        set { }
    }
    public string AdditionalQuantity
    {
        get => Source?.AdditionalQuantity?.ToTitle();
        set { }
    }
    public string MDS31_Quantity
    {
        get => Source?.MDS31_Quantity?.ToTitle();
        set { }
    }
    public string MDS41Quantity
    {
        get => Source?.MDS41Quantity?.ToTitle();
        set { }
    }
    public string Packages1
    {
        get => Source?.Packages1?.ToTitle();
        set { }
    }
    public string Packages2
    {
        get => Source?.Packages2?.ToTitle();
        set { }
    }
    public decimal Value
    {
        get => Source.Value;
        set { }
    }
    public string AdditionalExpenses
    {
        get => Source.AdditionalExpenses;
        set { }
    }
    public decimal StorageArea
    {
        get => Source.StorageArea;
        set { }
    }
    public string Transport
    {
        get => Source.Transport;
        set { }
    }
    public string Container
    {
        get => Source.Container;
        set { }
    }
    public string CargoReference
    {
        get => Source.CargoReference;
        set { }
    }
    public string PreviousDocumentReference
    {
        get => Source.PreviousDocumentReference;
        set { }
    }
    public string CountryOfOrigin
    {
        get => Source.CountryOfOrigin;
        set { }
    }
    public string WarehouseCode
    {
        get => Source.WarehouseCode;
        set { }
    }
    public string ProcessingOperations
    {
        get => Source.ProcessingOperations;
        set { }
    }
    public decimal TaxAmount
    {
        get => Source.TaxAmount;
        set { }
    }
    public string CustomsProcedure
    {
        get => Source.CustomsProcedure;
        set { }
    }
}
