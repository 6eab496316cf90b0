/*
 * The DTAR module. Its constructor sets the module factory, registers DtarHead as the
 * MuitineDocumentType.DtarHead document, and creates the module's stored settings. Each setting is
 * created under its own property name, with an empty text, 0 or DateTime.MinValue as its default.
 * The module counts as active only while the Dtar licence signature is held, and other code reads
 * the settings through the get-only properties.
 */
using Alranix.Muitine.Core.Application;
using Fendezo.Klevas.Core.Parameters;
using Fendezo.Muitine.Core;
using Fendezo.Muitine.Core.Application;
using muitine.server.Shared.Enums.CloudHasp;
using System;
using Fendezo.Muitine.Customs.BD;

namespace Fendezo.Muitine.Dtar
{
    /// <summary>
    /// DTAR registrų modulis.
    /// </summary>
    public class DtarModule : ModuleEngine
    {
        public DtarModule(MuitineEnvironment environment, MuitineModulesController modules) : base(environment, modules, "Dtar")
        {
            Factory = new DtarModuleFactory(modules);
            // DtarHead is given as both types of the registration, which ties the document kind to
            // this one class.
            MuitineDocumentTypeExtension.Register(typeof(DtarHead), typeof(DtarHead), MuitineDocumentType.DtarHead);
            // Each setting's name comes from nameof, so the name passed is always the property's
            // own name; renaming a property changes that name.
            AdditionalDeclarationKind = Parameter(nameof(AdditionalDeclarationKind), "");
            CustomsProcedure = Parameter(nameof(CustomsProcedure), "");
            D26Type = Parameter(nameof(D26Type), "");
            D48AccessCode = Parameter(nameof(D48AccessCode), "");
            D48Number = Parameter(nameof(D48Number), "");
            D48Type = Parameter(nameof(D48Type), 0);
            DeclarantStatus = Parameter(nameof(DeclarantStatus), "");
            DeclarationKind = Parameter(nameof(DeclarationKind), "");
            Document9L32Date = Parameter(nameof(Document9L32Date), DateTime.MinValue);
            Document9L32Number = Parameter(nameof(Document9L32Number), "");
            DocumentC514Date = Parameter(nameof(DocumentC514Date), DateTime.MinValue);
            DocumentC514Number = Parameter(nameof(DocumentC514Number), "");
            LocationOfGoods = Parameter(nameof(LocationOfGoods), "");
            PermissionHolderEori = Parameter(nameof(PermissionHolderEori), "");
            PermissionInfo = Parameter(nameof(PermissionInfo), "");
        }

        /// <summary>
        /// Expression-bodied, so IsLicensed is asked on every read rather than once.
        /// </summary>
        public override bool IsActive => IsLicensed(Signatures.Dtar);

        public ParameterEngineCore<string> AdditionalDeclarationKind { get; }
        public ParameterEngineCore<string> CustomsProcedure { get; }
        public ParameterEngineCore<string> D26Type { get; }
        public ParameterEngineCore<string> D48AccessCode { get; }
        public ParameterEngineCore<string> D48Number { get; }
        public ParameterEngineCore<int> D48Type { get; }
        public ParameterEngineCore<string> DeclarantStatus { get; }
        public ParameterEngineCore<string> DeclarationKind { get; }
        public ParameterEngineCore<DateTime> Document9L32Date { get; }
        public ParameterEngineCore<string> Document9L32Number { get; }
        public ParameterEngineCore<DateTime> DocumentC514Date { get; }
        public ParameterEngineCore<string> DocumentC514Number { get; }
        public ParameterEngineCore<string> LocationOfGoods { get; }
        public ParameterEngineCore<string> PermissionHolderEori { get; }
        public ParameterEngineCore<string> PermissionInfo { get; }
    }
}
