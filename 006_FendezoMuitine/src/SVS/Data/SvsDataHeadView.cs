/*
 * Wraps one SVS header record as a row for the header list grid. Getters read from Source, and
 * setters discard their value. Sender, Receiver and Declarant are shown as their ToTitle text, or
 * null when they are missing.
 */
using System;
using Fendezo.Klevas.Core.Orm;

namespace Fendezo.Muitine.SVS.Data;

public class SvsDataHeadView : Fendezo.Muitine.Core.Orm.OrmEntityRow
{
    /// <summary>
    /// Leaves Source null; only Sender, Receiver and Declarant use null-conditional access and
    /// return null in that case.
    /// </summary>
    public SvsDataHeadView() { }
    public SvsDataHead Source { get; private set; }

    public int SvsDocumentId
    {
        get => Source.SvsDocumentId;
        set { }
    }
    public DateTime Date
    {
        get => Source.Date;
        set { }
    }
    public string CargoReference
    {
        get => Source.CargoReference;
        set { }
    }
    public int WarehouseProcedure
    {
        get => Source.WarehouseProcedure;
        set { }
    }
    public string DeclarationKind
    {
        get => Source.DeclarationKind;
        set { }

    }
    public string Country
    {
        get => Source.Country;
        set { }
    }
    public string Sender
    {
        get => Source?.Sender?.ToTitle();
        set { }
    }
    public string Receiver
    {
        get => Source?.Receiver?.ToTitle();
        set { }
    }
    public string Declarant
    {
        get => Source?.Declarant?.ToTitle();
        set { }
    }
    public string WarehouseCode
    {
        get => Source.WarehouseCode;
        set { }
    }

    /// <summary>
    /// Wraps the given header; SvsDataView calls this for each item when it builds its head list.
    /// </summary>
    public SvsDataHeadView(SvsDataHead source)
    {
        Source = source;
    }
}
