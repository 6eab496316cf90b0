/*
 * A PPMExporter subclass that adds no members of its own.
 */
using Fendezo.Muitine.Customs;

namespace Fendezo.Muitine.Core.Reports.QueryReport
{
    public class HxPPMExporter : PPMExporter
    {
    }
}
