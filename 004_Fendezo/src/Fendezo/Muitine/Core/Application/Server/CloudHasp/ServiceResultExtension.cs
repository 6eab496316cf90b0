/*
 * Turns a service result code into the Lithuanian message shown to users. Each known code maps to
 * a fixed text in one switch. Any code without a case, including values added to ServiceResult
 * later, falls back to the enum member name, or to the number for an undefined value.
 * LicenseNotFound and HaspNotFound return the same text, and so do TicketsMismatch and
 * TicketInvalid, so a caller that must tell these apart has to compare the codes instead of the
 * messages. The method never returns null, because every branch, the default included, assigns a
 * string before the single return.
 */
#nullable enable

namespace Fendezo.Muitine.Core.Application.Server.CloudHasp
{
    public static class ServiceResultExtension
    {
        public static string ToTitle(this ServiceResult serviceResult)
        {
            // Always overwritten by a case or the default before it is returned.
            string result = "";
            switch (serviceResult)
            {   
                case ServiceResult.BadLoginPassword:
                    result = "Neteisingas slaptažodis";
                    break;
                case ServiceResult.AdminRightsRequired:
                    result = "Operacijai atlikti reikalingos administratoriaus teisės";
                    break;
                case ServiceResult.AllLicensesUsed:
                    result = "Šiam produktui visos licencijos sunaudotos";
                    break;
                case ServiceResult.IsNotMustMigrate:
                    result = "Licencija neparuošta migracijai";
                    break;
                case ServiceResult.TicketNotExpired:
                    result = "Galioja senas identifikacinis raktas";
                    break;
                case ServiceResult.TicketEmpty:
                    result = "Identifikacinis raktas tuščias";
                    break;
                case ServiceResult.TicketsMismatch:
                    result = "Identifikacinis raktas neteisingas";
                    break;
                case ServiceResult.TicketExpired:
                    result = "Identifikacinio rakto galiojimas pasibaigęs";
                    break;
                case ServiceResult.DataNotFound:
                    result = "Trūksta duomenų";
                    break;
                case ServiceResult.LicenseNotFound:
                    result = "Licencija nerasta";
                    break;
                case ServiceResult.HaspNotFound:
                    result = "Licencija nerasta";
                    break;
                case ServiceResult.UserNotFound:
                    result = "Vartotojas nerastas";
                    break;
                case ServiceResult.MigrateUsersListNotFound:
                    result = "Migruojančiųjų vartotojų sąrašas nerastas";
                    break;
                case ServiceResult.UserEditModeNotFound:
                    result = "Nenurodytas vartotojo redagavimo režimas";
                    break;
                case ServiceResult.MigrateLicenseNotFound:
                    result = "Migravimui ruošiama licencija nerasta";
                    break;
                case ServiceResult.CheckHaspLicensesNotFound:
                    result = "Nenurodytos dėžutės tikrinimo licencijos";
                    break;
                case ServiceResult.CheckHaspUsersNotFound:
                    result = "Nenurodyti dėžutės tikrinimo vartotojai";
                    break;
                case ServiceResult.PinNotFound:
                    result = "Nenurodytas PIN kodas";
                    break;
                case ServiceResult.FilterNotFound:
                    result = "Nenurodytas filtras";
                    break;
                case ServiceResult.TicketInvalid:
                    result = "Identifikacinis raktas neteisingas";
                    break;
                case ServiceResult.RequestNotValid:
                    result = "Serviso užklaisa klaidinga";
                    break;
                case ServiceResult.ServerError:
                    result = "Serverio klaida";
                    break;
                case ServiceResult.MustClose:
                    result = "Programa netrukus užsidarys";
                    break;
                // Success has its own message, so the method can be called on every result and not
                // only on failures.
                case ServiceResult.OK:
                    result = "Viskas gerai";
                    break;
                case ServiceResult.MigratedCloudHasp:
                    result = "Migracija įvyko";
                    break;
                // The enum name, or the number when the value has no member, keeps unmapped codes
                // readable instead of leaving them blank.
                default:
                    result = serviceResult.ToString();
                    break;
            }
            return result;
        }
    }
}
