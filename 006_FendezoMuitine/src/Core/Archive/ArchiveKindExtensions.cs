/*
 * Translates customs document types into archive kinds, and archive kinds into factories for the
 * list forms that browse each archive. GetByMuitineDocumentType is a lookup in a static map.
 * GetFormGetter is a switch that returns a delegate, so no form is built until the caller invokes
 * it. Most cases build ArchiveListUiModelForm<T> from a row type, the kind, a factory for the
 * document collection form and a factory for the list descriptor; some also pass a filter
 * expression and an extra integer. Kinds that share a row type, such as arch_01 or hxarch1, are
 * told apart only by their filter text.
 */
using Fendezo.Muitine.Core.Document;
using Fendezo.Muitine.Customs.BD;
using Fendezo.Muitine.Customs.BD.Archive;
using Fendezo.Muitine.Customs.Bd.Archive;
using Fendezo.Muitine.Customs.Bdk.Archive;
using Fendezo.Muitine.Customs.Cmr;
using Fendezo.Muitine.Customs.Cmr.Archive;
using Fendezo.Muitine.Customs.EUR1;
using Fendezo.Muitine.Customs.Eur1.Archive;
using Fendezo.Muitine.Customs.Tir;
using System;
using System.Collections.Generic;

using Fendezo.Klevas.Core.Controls;
using Fendezo.Muitine.Basic.Classification;
using Fendezo.Muitine.Dtar;
using Fendezo.Muitine.IMdas;
using Fendezo.Muitine.IMdas.Hx;
using Fendezo.Muitine.Mdas.Messages;
using Fendezo.Muitine.TraderRegister;
using Fendezo.Muitine.TraderRegister.IE07;
using Fendezo.Muitine.Warehouse;

using AtrArchCls = Fendezo.Muitine.Customs.ATR.atr_arc1;
using AirArchCls = Fendezo.Muitine.Customs.AirWay.air_arc1;
using ApsArchCls = Fendezo.Muitine.Customs.APS.paz_arc1;

namespace Fendezo.Muitine.Core.Archive
{
    public static class ArchiveKindExtensions
    {
        /// <summary>
        /// Seventeen document types have an entry, and each maps to exactly one kind. EmVartai,
        /// StorageDetail, StorageDocuments, ReleaseDetail and DtarDetail are handled by
        /// GetFormGetter but are never produced by this map. The field is only read in this class.
        /// </summary>
        private static Dictionary<MuitineDocumentType, ArchiveKind> MuitineDocumentTypeArchiveTypeMap
            = new Dictionary<MuitineDocumentType, ArchiveKind> {
                { MuitineDocumentType.BDK, ArchiveKind.Bdk },
                { MuitineDocumentType.BD, ArchiveKind.Bd },
                { MuitineDocumentType.BDKLAIKINA, ArchiveKind.BdkLaikina },
                { MuitineDocumentType.CLE, ArchiveKind.Cle },
                { MuitineDocumentType.CMR, ArchiveKind.Cmr },
                { MuitineDocumentType.TIR, ArchiveKind.Tir },
                { MuitineDocumentType.SMGS, ArchiveKind.Smgs },
                { MuitineDocumentType.AIR, ArchiveKind.Air },
                { MuitineDocumentType.EUR1, ArchiveKind.Eur1 },
                { MuitineDocumentType.H6, ArchiveKind.H6 },
                { MuitineDocumentType.H7, ArchiveKind.H7 },
                { MuitineDocumentType.STORAGE_HEAD, ArchiveKind.StorageHead },
                { MuitineDocumentType.RELEASE_HEAD, ArchiveKind.ReleaseHead },
                { MuitineDocumentType.DTAR_HEAD, ArchiveKind.DtarHead },
                { MuitineDocumentType.IGALIOTAS_GAVEJAS, ArchiveKind.IgaliotasGavejas },
                { MuitineDocumentType.ATR, ArchiveKind.Atr },
                { MuitineDocumentType.APS, ArchiveKind.Aps }
            };

        /// <summary>
        /// Looks the type up with TryGetValue, so an unmapped type does not throw; for example,
        /// MuitineDocumentType.CLE yields ArchiveKind.Cle.
        /// </summary>
        public static ArchiveKind GetByMuitineDocumentType(MuitineDocumentType documentType)
        {
            var archiveKind = ArchiveKind.Bd;

            MuitineDocumentTypeArchiveTypeMap.TryGetValue(documentType, out archiveKind);

            return archiveKind;
        }

        /// <summary>
        /// Returns a factory rather than a form, so each call of the returned delegate creates a
        /// fresh form. The lambdas capture archiveKind, which is never reassigned, so each form
        /// receives the kind that was asked for. A kind with no case gets null, so callers must
        /// check before invoking.
        /// </summary>
        public static Func<UiModelForm> GetFormGetter(this ArchiveKind archiveKind)
        {
            Func<UiModelForm> getter = null;

            switch (archiveKind)
            {
                // Bd, Bdk, BdkLaikina and Cle all list arch_01 rows and differ only in their
                // filter text; Bd keeps rows that are not bdk_poz and whose ds4 is neither 6 nor
                // 9. When changing one of these four filters, keep the others in step, or a row
                // may show in two lists or in none.
                case ArchiveKind.Bd:
                    getter =
                        () => new ArchiveListUiModelForm<arch_01>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new BdArchiveListUiModelDescriptor(formGetter),
                            " (not bdk_poz) AND ds4 != 6 AND ds4 != 9");
                    break;
                // Bdk takes every row with bdk_poz set, whatever its ds4, and passes 1 as the
                // trailing argument where Bd passes none.
                case ArchiveKind.Bdk:
                    getter =
                        () => new ArchiveListUiModelForm<arch_01>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new BdkArchiveListUiModelDescriptor(formGetter),
                            "bdk_poz",
                            1);
                    break;
                // A row with bdk_poz unset and ds4 equal to 6 matches this filter and fails Bd's
                // ds4 != 6 term, so it is listed only here.
                case ArchiveKind.BdkLaikina:
                    getter =
                        () => new ArchiveListUiModelForm<arch_01>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new LaikinaArchiveListUiModelDescriptor(formGetter),
                            "(not bdk_poz) AND ds4 = 6",
                            2);
                    break;
                // Built the same way as BdkLaikina but for ds4 = 9, the other value that Bd
                // excludes.
                case ArchiveKind.Cle:
                    getter =
                        () => new ArchiveListUiModelForm<arch_01>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new CleArchiveListUiModelDescriptor(formGetter),
                            "(not bdk_poz) AND ds4 = 9",
                            2);
                    break;
                // Tir, Cmr and Eur1 each have their own row type, so they pass no filter and the
                // form shows every row of that type.
                case ArchiveKind.Tir:
                    getter =
                        () => new ArchiveListUiModelForm<tir_arc1>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new TirArchiveListUiModelDescriptor(formGetter));
                    break;
                case ArchiveKind.Cmr:
                    getter =
                        () => new ArchiveListUiModelForm<cmr_arc1>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new CmrArchiveListUiModelDescriptor(formGetter));
                    break;
                case ArchiveKind.Eur1:
                    getter =
                        () => new ArchiveListUiModelForm<eur_arc1>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new Eur1ArchiveListUiModelDescriptor(formGetter));
                    break;
                // Atr, Air and Aps use the row types aliased at the top of the file, and their
                // descriptors are named through full namespaces.
                case ArchiveKind.Atr:
                    getter =
                        () => new ArchiveListUiModelForm<AtrArchCls>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new Customs.ATR.AtrArchiveListUiModelDescriptor(formGetter));
                    break;
                case ArchiveKind.Air:
                    getter =
                        () => new ArchiveListUiModelForm<AirArchCls>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new Customs.AirWay.AirArchiveListUiModelDescriptor(formGetter));
                    break;
                case ArchiveKind.Aps:
                    getter =
                        () => new ArchiveListUiModelForm<ApsArchCls>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new Customs.APS.ApsArchiveListUiModelDescriptor(formGetter));
                    break;
                case ArchiveKind.Smgs:
                    getter =
                        () => new ArchiveListUiModelForm<Fendezo.Muitine.Customs.Smgs.smgsarc1>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new Fendezo.Muitine.Customs.Smgs.SmgsArchiveListUiModelDescriptor(formGetter));
                    break;
                // EmVartai does not use the generic archive list, so its form receives neither the
                // kind nor a descriptor.
                case ArchiveKind.EmVartai:
                    getter =
                        () => new MdasListUiModelForm<TraderLog>();
                    break;
                case ArchiveKind.IgaliotasGavejas:
                    getter =
                        () => new ArchiveListUiModelForm<ie07_1>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new IE07ListUiModelDescriptor(formGetter));
                    break;
                // H6 and H7 share the hxarch1 row type, so each filters on declarationType equal
                // to its own document type's code, quoted inside the expression. The two filters
                // differ only in which code is interpolated.
                case ArchiveKind.H6:
                    getter =
                        () => new ArchiveListUiModelForm<hxarch1>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new H6ArchiveListUiModelDescriptor(formGetter),
                            $"declarationType = \"{MuitineDocumentType.H6.GetCode()}\"");
                    break;
                case ArchiveKind.H7:
                    getter =
                        () => new ArchiveListUiModelForm<hxarch1>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new H7ArchiveListUiModelDescriptor(formGetter),
                            $"declarationType = \"{MuitineDocumentType.H7.GetCode()}\"");
                    break;
                case ArchiveKind.StorageHead:
                    getter =
                        () => new ArchiveListUiModelForm<MsStorageHead>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new MsStorageHeadArchiveListUiModelDescriptor(formGetter));
                    break;
                // Detail and document kinds map to dedicated list forms built with no arguments,
                // so no kind, descriptor or filter is passed to them.
                case ArchiveKind.StorageDetail:
                    getter =
                        () => new MsStorageDetailListUiModelForm();
                    break;
                case ArchiveKind.StorageDocuments:
                    getter =
                        () => new MsStorageDocumentsListUiModelForm();
                    break;
                case ArchiveKind.ReleaseHead:
                    getter =
                        () => new ArchiveListUiModelForm<MsReleaseHead>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new MsReleaseHeadArchiveListUiModelDescriptor(formGetter));
                    break;
                case ArchiveKind.ReleaseDetail:
                    getter =
                        () => new MsReleaseDetailListUiModelForm();
                    break;
                case ArchiveKind.DtarHead:
                    getter =
                        () => new ArchiveListUiModelForm<DtarHead>(
                            archiveKind,
                            args => new MuitineDocumentCollectionUiModelForm(args),
                            formGetter => new DtarHeadArchiveListUiModelDescriptor(formGetter));
                    break;
                case ArchiveKind.DtarDetail:
                    getter =
                        () => new DtarDetailListUiModelForm();
                    break;
                // Any kind without a case leaves getter null, and null is what the caller
                // receives.
                default:
                    break;
            }

            return getter;
        }
    }
}
