/*
 * Exposes one lazily built UI control for each field of an SmgsDocument header, so a form can
 * reach every entry field through a named property. The two-argument constructor casts the data
 * row to SmgsDocument and gives each property a System.Lazy. That Lazy's factory passes one header
 * field to an inherited builder: GetDocumentTextBox, GetDocumentDisplayLengthTextBox or
 * GetDocumentNumberTextBox. Nothing is built until a property is first read, and later reads
 * return that same instance. Once the S82 control exists, each value change runs S87Changed, which
 * either spells out a positive amount into the S871 control or, for zero or less, clears S871 and
 * resets S82 to "0". UpdateScreenElements refreshes the inherited elements and then the two
 * company input groups.
 */
#pragma warning disable 0108
namespace Fendezo.Muitine.Customs.Smgs
{
/// <summary>
/// Derives from MuitineDocumentUiModelController&lt;SmgsDocument&gt; and takes from it the builders
/// the constructor calls unqualified, plus the UpdateScreenElements it overrides. Every property
/// here has the same shape: a public getter that returns the Value of a private Lazy field of the
/// same name with a lower-case first letter, so adding a field means adding the property, the Lazy
/// field and one assignment in the two-argument constructor.
/// </summary>
public class SmgsDocumentUiModelController : Fendezo.Muitine.Core.Document.MuitineDocumentUiModelController<SmgsDocument>
{
/// <summary>
/// The getter returns the Lazy's Value, so the first read runs the factory stored by the
/// two-argument constructor and every later read gets the same control. After the parameterless
/// constructor the field is null and the read throws NullReferenceException. This control wraps
/// Header.S01Nr through GetDocumentTextBox with 10 and 174, the same call S05NrTextBox makes for
/// Header.S05Nr.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S01NrTextBox
{
get {
return s01NrTextBox.Value;
}
}
    /// <summary>
    /// Assigned only in the two-argument constructor, like every Lazy field in this class; it is
    /// never reassigned afterwards, which is what makes the property return one stable control.
    /// </summary>
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s01NrTextBox;
/// <summary>
/// Returns a whole CompanyInputControls group rather than one control. Its Lazy builds the group
/// from Header.S01P and this controller, so the group comes into being on its first read, either
/// from a form or from UpdateScreenElements, which reads this property every time it runs.
/// </summary>
public Fendezo.Muitine.Customs.Bd.CompanyInputControls<SmgsDocument> S01PControls
{
get {
return s01PControls.Value;
}
}
    /// <summary>
    /// Typed with the concrete CompanyInputControls&lt;SmgsDocument&gt; rather than an interface,
    /// so callers can reach the group's own members such as UpdateScreenElements.
    /// </summary>
    private System.Lazy<Fendezo.Muitine.Customs.Bd.CompanyInputControls<SmgsDocument>> s01PControls;
/// <summary>
/// Plain GetDocumentTextBox control over Header.S05Nr with 10 and 174, mirroring S01NrTextBox; the
/// two number fields sit beside their company groups S01P and S05P.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S05NrTextBox
{
get {
return s05NrTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s05NrTextBox;
/// <summary>
/// Built like S01PControls but from Header.S05P; UpdateScreenElements refreshes it right after
/// S01PControls, so both groups are created by the first refresh even if no form has read them.
/// </summary>
public Fendezo.Muitine.Customs.Bd.CompanyInputControls<SmgsDocument> S05PControls
{
get {
return s05PControls.Value;
}
}
    private System.Lazy<Fendezo.Muitine.Customs.Bd.CompanyInputControls<SmgsDocument>> s05PControls;
/// <summary>
/// First of four controls over Header.S06Z, numbered S06Z0 to S06Z3. Each goes through
/// GetDocumentDisplayLengthTextBox with 10 and 405, the same arguments used by the S07S and S08G
/// groups and the S03S pair. Each group has its own lambdas, so changing one group's call leaves
/// the others as they are.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S06Z0TextBox
{
get {
return s06Z0TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s06Z0TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S06Z1TextBox
{
get {
return s06Z1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s06Z1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S06Z2TextBox
{
get {
return s06Z2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s06Z2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S06Z3TextBox
{
get {
return s06Z3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s06Z3TextBox;
/// <summary>
/// Four controls over Header.S07S.S07S0 to S07S3, numbered from 0 like S06Z. The digit in the
/// property name matches the header member its lambda reads, so S07S2TextBox shows
/// Header.S07S.S07S2.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S07S0TextBox
{
get {
return s07S0TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s07S0TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S07S1TextBox
{
get {
return s07S1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s07S1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S07S2TextBox
{
get {
return s07S2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s07S2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S07S3TextBox
{
get {
return s07S3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s07S3TextBox;
/// <summary>
/// S08Nr1 and S08Nr2 are plain GetDocumentTextBox controls over two separate top-level header
/// fields, with 39 and 107 as their third arguments. S25Nr1 and S25Nr2 repeat exactly this pair of
/// calls for their own fields.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S08Nr1TextBox
{
get {
return s08Nr1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s08Nr1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S08Nr2TextBox
{
get {
return s08Nr2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s08Nr2TextBox;
/// <summary>
/// Three controls over Header.S08G, built like the S06Z group with 10 and 405; unlike S06Z and
/// S07S, this group is numbered from 1, so there is no S08G0 property.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S08G1TextBox
{
get {
return s08G1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s08G1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S08G2TextBox
{
get {
return s08G2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s08G2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S08G3TextBox
{
get {
return s08G3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s08G3TextBox;
/// <summary>
/// The S25Nr trio mixes builders: Nr1 and Nr2 use GetDocumentTextBox with 39 and 107, while Nr3
/// uses GetDocumentDisplayLengthTextBox with 107. Switching a builder is therefore a change to one
/// lambda, not to the whole trio.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S25Nr1TextBox
{
get {
return s25Nr1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s25Nr1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S25Nr2TextBox
{
get {
return s25Nr2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s25Nr2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S25Nr3TextBox
{
get {
return s25Nr3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s25Nr3TextBox;
/// <summary>
/// Reads Header.S02Nr directly rather than through a sub-object, using
/// GetDocumentDisplayLengthTextBox with 10 and 107, the same call as S25Nr3.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S02NrTextBox
{
get {
return s02NrTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s02NrTextBox;
/// <summary>
/// Two controls over Header.S03S.S03S1 and S03S2, sharing the 10 and 405 arguments of the S06Z,
/// S07S and S08G groups.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S03S1TextBox
{
get {
return s03S1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s03S1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S03S2TextBox
{
get {
return s03S2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s03S2TextBox;
/// <summary>
/// Six controls, S04P0 to S04P5, over Header.S04P. They start a run of
/// GetDocumentDisplayLengthTextBox calls with 10 and 356 that continues through the S26Z, S27V,
/// S28K, S29A and S30S groups.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S04P0TextBox
{
get {
return s04P0TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s04P0TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S04P1TextBox
{
get {
return s04P1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s04P1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S04P2TextBox
{
get {
return s04P2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s04P2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S04P3TextBox
{
get {
return s04P3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s04P3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S04P4TextBox
{
get {
return s04P4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s04P4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S04P5TextBox
{
get {
return s04P5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s04P5TextBox;
/// <summary>
/// Four controls over Header.S26Z.S26Z1 to S26Z4, built with the same builder and arguments as the
/// S04P group.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S26Z1TextBox
{
get {
return s26Z1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s26Z1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S26Z2TextBox
{
get {
return s26Z2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s26Z2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S26Z3TextBox
{
get {
return s26Z3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s26Z3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S26Z4TextBox
{
get {
return s26Z4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s26Z4TextBox;
/// <summary>
/// Five controls over Header.S27V. The S27V, S28K, S29A, S30S and S31S groups each have five
/// members numbered 1 to 5, and each member reads the header member with the same suffix.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S27V1TextBox
{
get {
return s27V1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s27V1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S27V2TextBox
{
get {
return s27V2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s27V2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S27V3TextBox
{
get {
return s27V3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s27V3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S27V4TextBox
{
get {
return s27V4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s27V4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S27V5TextBox
{
get {
return s27V5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s27V5TextBox;
/// <summary>
/// Five controls over Header.S28K, built through GetDocumentDisplayLengthTextBox with 10 and 356
/// like the S27V group before it.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S28K1TextBox
{
get {
return s28K1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s28K1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S28K2TextBox
{
get {
return s28K2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s28K2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S28K3TextBox
{
get {
return s28K3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s28K3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S28K4TextBox
{
get {
return s28K4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s28K4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S28K5TextBox
{
get {
return s28K5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s28K5TextBox;
/// <summary>
/// Five controls over Header.S29A with the same builder and arguments as S27V and S28K.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S29A1TextBox
{
get {
return s29A1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s29A1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S29A2TextBox
{
get {
return s29A2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s29A2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S29A3TextBox
{
get {
return s29A3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s29A3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S29A4TextBox
{
get {
return s29A4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s29A4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S29A5TextBox
{
get {
return s29A5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s29A5TextBox;
/// <summary>
/// Five controls over Header.S30S; this is the last group in the 356 run that uses
/// GetDocumentDisplayLengthTextBox.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S30S1TextBox
{
get {
return s30S1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s30S1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S30S2TextBox
{
get {
return s30S2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s30S2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S30S3TextBox
{
get {
return s30S3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s30S3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S30S4TextBox
{
get {
return s30S4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s30S4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S30S5TextBox
{
get {
return s30S5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s30S5TextBox;
/// <summary>
/// Unlike S30S, the five S31S controls over Header.S31S are built with GetDocumentTextBox while
/// keeping 10 and 356, so this group and the one before it differ only in the builder.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S31S1TextBox
{
get {
return s31S1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s31S1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S31S2TextBox
{
get {
return s31S2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s31S2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S31S3TextBox
{
get {
return s31S3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s31S3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S31S4TextBox
{
get {
return s31S4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s31S4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S31S5TextBox
{
get {
return s31S5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s31S5TextBox;
/// <summary>
/// S50P1 and S50P2 come from Header.S50P through GetDocumentDisplayLengthTextBox, with 69 and 104
/// as their third arguments. S50NrTextBox, declared next, reads Header.S50Nr through
/// GetDocumentTextBox with 23.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S50P1TextBox
{
get {
return s50P1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s50P1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S50P2TextBox
{
get {
return s50P2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s50P2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S50NrTextBox
{
get {
return s50NrTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s50NrTextBox;
/// <summary>
/// Reads Header.S14VZ.S14VZ, a member named like its container, while S14VZ2TextBox reads the
/// second member of the same object. Both use GetDocumentDisplayLengthTextBox with 10 and 179, as
/// do the S15SZ pair, S16P, S18R and S19S.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S14VZTextBox
{
get {
return s14VZTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s14VZTextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S14VZ2TextBox
{
get {
return s14VZ2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s14VZ2TextBox;
/// <summary>
/// S15SZ and S15SZ2 read the two members of Header.S15SZ, following the same container-and-member
/// naming as the S14VZ pair.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S15SZTextBox
{
get {
return s15SZTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s15SZTextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S15SZ2TextBox
{
get {
return s15SZ2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s15SZ2TextBox;
/// <summary>
/// Reads top-level Header.S16P with the same builder and arguments as the S14VZ and S15SZ pairs.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S16PTextBox
{
get {
return s16PTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s16PTextBox;
/// <summary>
/// S17P1 and S17P2 read two top-level header fields through GetDocumentTextBox with 10 and 356.
/// This matches the S31S group rather than the 179 calls used by the controls around them.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S17P1TextBox
{
get {
return s17P1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s17P1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S17P2TextBox
{
get {
return s17P2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s17P2TextBox;
/// <summary>
/// S18R and S19S each map to one top-level header field through GetDocumentDisplayLengthTextBox
/// with 10 and 179.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S18RTextBox
{
get {
return s18RTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s18RTextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S19STextBox
{
get {
return s19STextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s19STextBox;
/// <summary>
/// Typed as IUiBindableControl, like the S23D group, while the same GetDocumentDisplayLengthTextBox
/// call feeds plain IUiControl lazies elsewhere. For the constructor to compile, the builder's
/// result must convert implicitly to IUiBindableControl.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M0TextBox
{
get {
return s20m0TextBox.Value;
}
}
    /// <summary>
    /// The backing field uses a lower-case m where the property uses M; all nine S20M fields follow
    /// this spelling, so search by the field name when tracing the constructor.
    /// </summary>
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m0TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M1TextBox
{
get {
return s20m1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m1TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M2TextBox
{
get {
return s20m2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m2TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M3TextBox
{
get {
return s20m3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m3TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M4TextBox
{
get {
return s20m4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m4TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M5TextBox
{
get {
return s20m5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m5TextBox;
/// <summary>
/// S20M6, S20M7 and S20M8 are built with 0 as the second argument, where S20M0 to S20M5 pass 10.
/// All nine share 359 as the third argument and read their values from Header.S20M.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M6TextBox
{
get {
return s20m6TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m6TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M7TextBox
{
get {
return s20m7TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m7TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S20M8TextBox
{
get {
return s20m8TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s20m8TextBox;
/// <summary>
/// Eight bindable controls over Header.S23D.S23D1 to S23D8, all built with 10 and 359, which is the
/// same call as the first six S20M controls.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D1TextBox
{
get {
return s23D1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D1TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D2TextBox
{
get {
return s23D2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D2TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D3TextBox
{
get {
return s23D3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D3TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D4TextBox
{
get {
return s23D4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D4TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D5TextBox
{
get {
return s23D5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D5TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D6TextBox
{
get {
return s23D6TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D6TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D7TextBox
{
get {
return s23D7TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D7TextBox;
public Fendezo.Klevas.Core.Controls.IUiBindableControl S23D8TextBox
{
get {
return s23D8TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl> s23D8TextBox;
/// <summary>
/// S21R1 to S21R3, together with S22P1 and S22P2, read top-level header fields through
/// GetDocumentTextBox with 10 and 59.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S21R1TextBox
{
get {
return s21R1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s21R1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S21R2TextBox
{
get {
return s21R2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s21R2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S21R3TextBox
{
get {
return s21R3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s21R3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S22P1TextBox
{
get {
return s22P1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s22P1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S22P2TextBox
{
get {
return s22P2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s22P2TextBox;
/// <summary>
/// Reads Header.S24V through GetDocumentDisplayLengthTextBox, and it is the only control here built
/// with 300 as its third argument.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S24VTextBox
{
get {
return s24VTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s24VTextBox;
/// <summary>
/// Every control the constructor sets up after S24V passes 10 and 60. The S45S, S45Z and S48B
/// groups do so through GetDocumentDisplayLengthTextBox, over sub-objects with four, four and three
/// members.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S45S1TextBox
{
get {
return s45S1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45S1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S45S2TextBox
{
get {
return s45S2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45S2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S45S3TextBox
{
get {
return s45S3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45S3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S45S4TextBox
{
get {
return s45S4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45S4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S45Z1TextBox
{
get {
return s45Z1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45Z1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S45Z2TextBox
{
get {
return s45Z2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45Z2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S45Z3TextBox
{
get {
return s45Z3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45Z3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S45Z4TextBox
{
get {
return s45Z4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s45Z4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S48B1TextBox
{
get {
return s48B1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s48B1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S48B2TextBox
{
get {
return s48B2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s48B2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S48B3TextBox
{
get {
return s48B3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s48B3TextBox;
/// <summary>
/// S33 to S44 are twelve plain text boxes whose fields all sit under Header.S340, not under objects
/// named after their own numbers. A change to the S340 structure therefore affects all twelve
/// lambdas.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S33TextBox
{
get {
return s33TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s33TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S34TextBox
{
get {
return s34TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s34TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S35TextBox
{
get {
return s35TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s35TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S36TextBox
{
get {
return s36TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s36TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S37TextBox
{
get {
return s37TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s37TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S38TextBox
{
get {
return s38TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s38TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S39TextBox
{
get {
return s39TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s39TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S40TextBox
{
get {
return s40TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s40TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S41TextBox
{
get {
return s41TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s41TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S42TextBox
{
get {
return s42TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s42TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S43TextBox
{
get {
return s43TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s43TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S44TextBox
{
get {
return s44TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s44TextBox;
/// <summary>
/// Reads top-level Header.S53NR through GetDocumentTextBox, while its S53S1 to S53S3 neighbours
/// read Header.S53S through GetDocumentDisplayLengthTextBox.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S53NRTextBox
{
get {
return s53NRTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s53NRTextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S53S1TextBox
{
get {
return s53S1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s53S1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S53S2TextBox
{
get {
return s53S2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s53S2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S53S3TextBox
{
get {
return s53S3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s53S3TextBox;
/// <summary>
/// The S60P, S61K, S62I and S63S groups are display-length controls over sub-objects with three,
/// two, three and two members respectively.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S60P1TextBox
{
get {
return s60P1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s60P1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S60P2TextBox
{
get {
return s60P2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s60P2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S60P3TextBox
{
get {
return s60P3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s60P3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S61K1TextBox
{
get {
return s61K1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s61K1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S61K2TextBox
{
get {
return s61K2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s61K2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S62I1TextBox
{
get {
return s62I1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s62I1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S62I2TextBox
{
get {
return s62I2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s62I2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S62I3TextBox
{
get {
return s62I3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s62I3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S63S1TextBox
{
get {
return s63S1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s63S1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S63S2TextBox
{
get {
return s63S2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s63S2TextBox;
/// <summary>
/// S54NUO and S54IKI read top-level header fields through GetDocumentDisplayLengthTextBox, unlike
/// the S54PM controls further down, which use GetDocumentTextBox.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S54NUOTextBox
{
get {
return s54NUOTextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54NUOTextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54IKITextBox
{
get {
return s54IKITextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54IKITextBox;
/// <summary>
/// The S6054, S6154, S6254 and S6354 groups each have three members ending in 1, 2 and 3. Only
/// S6254 is built with GetDocumentTextBox; the other three groups use
/// GetDocumentDisplayLengthTextBox.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S60541TextBox
{
get {
return s60541TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s60541TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S60542TextBox
{
get {
return s60542TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s60542TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S60543TextBox
{
get {
return s60543TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s60543TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S61541TextBox
{
get {
return s61541TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s61541TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S61542TextBox
{
get {
return s61542TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s61542TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S61543TextBox
{
get {
return s61543TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s61543TextBox;
/// <summary>
/// The three S6254 controls read Header.S6254 through GetDocumentTextBox, which sets them apart
/// from the S6054, S6154 and S6354 groups around them.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S62541TextBox
{
get {
return s62541TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s62541TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S62542TextBox
{
get {
return s62542TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s62542TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S62543TextBox
{
get {
return s62543TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s62543TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S63541TextBox
{
get {
return s63541TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s63541TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S63542TextBox
{
get {
return s63542TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s63542TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S63543TextBox
{
get {
return s63543TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s63543TextBox;
/// <summary>
/// The S54PM controls are spread over three header sub-objects. S54PM11, S54PM31, S54PM51 and
/// S54PM22 come from Header.S54PM11; S54PM12, S54PM32, S54PM52 and S54PM42 come from
/// Header.S54PM12; S54PM41 and S54PM23 come from Header.S54PM21. The digits in a property name
/// therefore do not show which sub-object holds its field.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S54PM11TextBox
{
get {
return s54PM11TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM11TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM31TextBox
{
get {
return s54PM31TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM31TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM51TextBox
{
get {
return s54PM51TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM51TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM22TextBox
{
get {
return s54PM22TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM22TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM12TextBox
{
get {
return s54PM12TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM12TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM32TextBox
{
get {
return s54PM32TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM32TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM52TextBox
{
get {
return s54PM52TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM52TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM42TextBox
{
get {
return s54PM42TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM42TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM21TextBox
{
get {
return s54PM21TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM21TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM41TextBox
{
get {
return s54PM41TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM41TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S54PM23TextBox
{
get {
return s54PM23TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s54PM23TextBox;
/// <summary>
/// S641, S642, S651, S652, S66 and S67 are plain GetDocumentTextBox controls over top-level header
/// fields.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S641TextBox
{
get {
return s641TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s641TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S642TextBox
{
get {
return s642TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s642TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S651TextBox
{
get {
return s651TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s651TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S652TextBox
{
get {
return s652TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s652TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S66TextBox
{
get {
return s66TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s66TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S67TextBox
{
get {
return s67TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s67TextBox;
/// <summary>
/// Reads Header.S70.S701. This is one of only two controls whose caption the controller sets
/// itself, to "70 Suma"; S702, its sibling over Header.S70.S702, keeps whatever caption the builder
/// gives it.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S701TextBox
{
get {
return s701TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s701TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S702TextBox
{
get {
return s702TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s702TextBox;
/// <summary>
/// S741 to S745 and S78 are the only controls built through GetDocumentNumberTextBox. S741 also
/// gets the caption "74" when it is created, while its four siblings over Header.S74 do not.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S741TextBox
{
get {
return s741TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s741TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S742TextBox
{
get {
return s742TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s742TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S743TextBox
{
get {
return s743TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s743TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S744TextBox
{
get {
return s744TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s744TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S745TextBox
{
get {
return s745TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s745TextBox;
/// <summary>
/// Reads top-level Header.S78 through GetDocumentNumberTextBox, the same builder as the S74 group.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S78TextBox
{
get {
return s78TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s78TextBox;
/// <summary>
/// Reading this property builds the control and attaches the handler that calls S87Changed. That
/// handler ignores its own argument and reads Header.S82.Value at the moment it fires, so it always
/// works on the header value rather than on what the event passed.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S82TextBox
{
get {
return s82TextBox.Value;
}
}
    /// <summary>
    /// The ValueChangedEvent subscription lives on the control held by this Lazy; because the Lazy
    /// runs its factory at most once per controller, the handler is attached at most once.
    /// </summary>
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s82TextBox;
/// <summary>
/// Nine display-length controls over Header.S91Z.S91Z1 to S91Z9, the largest single group in the
/// class.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S91Z1TextBox
{
get {
return s91Z1TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z1TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z2TextBox
{
get {
return s91Z2TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z2TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z3TextBox
{
get {
return s91Z3TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z3TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z4TextBox
{
get {
return s91Z4TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z4TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z5TextBox
{
get {
return s91Z5TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z5TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z6TextBox
{
get {
return s91Z6TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z6TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z7TextBox
{
get {
return s91Z7TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z7TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z8TextBox
{
get {
return s91Z8TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z8TextBox;
public Fendezo.Klevas.Core.Controls.IUiControl S91Z9TextBox
{
get {
return s91Z9TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s91Z9TextBox;
/// <summary>
/// Target of S87Changed, which overwrites its Text on each S82 value change. The constructor binds
/// it to Header.S871 through GetDocumentTextBox, and a read from S87Changed builds it if nothing
/// had read it before.
/// </summary>
public Fendezo.Klevas.Core.Controls.IUiControl S871TextBox
{
get {
return s871TextBox.Value;
}
}
    private System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl> s871TextBox;
/// <summary>
/// Leaves every backing Lazy null and runs the base parameterless constructor. Any control property
/// read on an instance made this way throws NullReferenceException, and so does
/// UpdateScreenElements once it reaches S01PControls.
/// </summary>
public SmgsDocumentUiModelController()
{
}
/// <summary>
/// Hands factory and dataSource to the base, then stores one Lazy per property. No control is built
/// here, so a field that is never displayed is never built, and every builder call happens later,
/// on first access.
/// </summary>
public SmgsDocumentUiModelController(Fendezo.Klevas.Core.Controls.Factory factory, Fendezo.Klevas.Core.Orm.IOrmDataRow dataSource)
: base(factory, dataSource)
{
{
// The as-cast yields null when dataSource is not an SmgsDocument, yet the constructor still
// succeeds because smgs is only dereferenced inside the lambdas. The NullReferenceException then
// appears on the first property read. Every lambda captures this one local, so all controls bind
// to the same document instance.
var smgs = dataSource as Customs.Smgs.SmgsDocument;
// Lazy created from a delegate alone uses ExecutionAndPublication mode, so concurrent first reads
// build the control only once. If the factory throws, the Lazy caches the exception and rethrows
// it on every later read of the property.
s01NrTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S01Nr,10,174));
// The group receives this controller itself, so anything it builds goes through this instance; the
// block-bodied lambda only constructs the group and returns it.
s01PControls = new System.Lazy<Fendezo.Muitine.Customs.Bd.CompanyInputControls<Fendezo.Muitine.Customs.Smgs.SmgsDocument>>(() => { var x = new Fendezo.Muitine.Customs.Bd.CompanyInputControls<Fendezo.Muitine.Customs.Smgs.SmgsDocument>(
                        smgs.Header.S01P, this); return x; });
s05NrTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S05Nr,10,174));
s05PControls = new System.Lazy<Fendezo.Muitine.Customs.Bd.CompanyInputControls<Fendezo.Muitine.Customs.Smgs.SmgsDocument>>(() => { var x = new Fendezo.Muitine.Customs.Bd.CompanyInputControls<Fendezo.Muitine.Customs.Smgs.SmgsDocument>(
                        smgs.Header.S05P, this); return x; });
s06Z0TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S06Z.S06Z0,10,405));
s06Z1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S06Z.S06Z1,10,405));
s06Z2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S06Z.S06Z2,10,405));
s06Z3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S06Z.S06Z3,10,405));
s07S0TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S07S.S07S0,10,405));
s07S1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S07S.S07S1,10,405));
s07S2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S07S.S07S2,10,405));
s07S3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S07S.S07S3,10,405));
s08Nr1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S08Nr1,10,39));
s08Nr2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S08Nr2,10,107));
s08G1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S08G.S08G1,10,405));
s08G2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S08G.S08G2,10,405));
s08G3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S08G.S08G3,10,405));
s25Nr1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S25Nr1,10,39));
s25Nr2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S25Nr2,10,107));
s25Nr3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S25Nr3,10,107));
s02NrTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S02Nr,10,107));
s03S1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S03S.S03S1,10,405));
s03S2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S03S.S03S2,10,405));
s04P0TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S04P.S04P0,10,356));
s04P1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S04P.S04P1,10,356));
s04P2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S04P.S04P2,10,356));
s04P3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S04P.S04P3,10,356));
s04P4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S04P.S04P4,10,356));
s04P5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S04P.S04P5,10,356));
s26Z1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S26Z.S26Z1,10,356));
s26Z2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S26Z.S26Z2,10,356));
s26Z3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S26Z.S26Z3,10,356));
s26Z4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S26Z.S26Z4,10,356));
s27V1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S27V.S27V1,10,356));
s27V2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S27V.S27V2,10,356));
s27V3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S27V.S27V3,10,356));
s27V4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S27V.S27V4,10,356));
s27V5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S27V.S27V5,10,356));
s28K1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S28K.S28K1,10,356));
s28K2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S28K.S28K2,10,356));
s28K3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S28K.S28K3,10,356));
s28K4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S28K.S28K4,10,356));
s28K5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S28K.S28K5,10,356));
s29A1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S29A.S29A1,10,356));
s29A2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S29A.S29A2,10,356));
s29A3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S29A.S29A3,10,356));
s29A4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S29A.S29A4,10,356));
s29A5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S29A.S29A5,10,356));
s30S1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S30S.S30S1,10,356));
s30S2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S30S.S30S2,10,356));
s30S3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S30S.S30S3,10,356));
s30S4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S30S.S30S4,10,356));
s30S5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S30S.S30S5,10,356));
s31S1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S31S.S31S1,10,356));
s31S2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S31S.S31S2,10,356));
s31S3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S31S.S31S3,10,356));
s31S4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S31S.S31S4,10,356));
s31S5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S31S.S31S5,10,356));
s50P1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S50P.S50P1,10,69));
s50P2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S50P.S50P2,10,104));
s50NrTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S50Nr,10,23));
s14VZTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S14VZ.S14VZ,10,179));
s14VZ2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S14VZ.S14VZ2,10,179));
s15SZTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S15SZ.S15SZ,10,179));
s15SZ2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S15SZ.S15SZ2,10,179));
s16PTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S16P,10,179));
s17P1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S17P1,10,356));
s17P2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S17P2,10,356));
s18RTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S18R,10,179));
s19STextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S19S,10,179));
// The S20M and S23D lazies are declared over IUiBindableControl, so the builder's result is stored
// at that type with no explicit cast, and the public properties expose it at that type too.
s20m0TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M0,10,359));
s20m1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M1,10,359));
s20m2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M2,10,359));
s20m3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M3,10,359));
s20m4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M4,10,359));
s20m5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M5,10,359));
s20m6TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M6,0,359));
s20m7TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M7,0,359));
s20m8TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S20M.S20M8,0,359));
s23D1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D1,10,359));
s23D2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D2,10,359));
s23D3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D3,10,359));
s23D4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D4,10,359));
s23D5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D5,10,359));
s23D6TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D6,10,359));
s23D7TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D7,10,359));
s23D8TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiBindableControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S23D.S23D8,10,359));
// S21R2 is assigned before S21R1 here. Each factory runs only on first read, so this order has no
// effect on which control either property returns.
s21R2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S21R2,10,59));
s21R1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S21R1,10,59));
s21R3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S21R3,10,59));
s22P1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S22P1,10,59));
s22P2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S22P2,10,59));
s24VTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S24V,10,300));
s45S1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45S.S45S1,10,60));
s45S2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45S.S45S2,10,60));
s45S3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45S.S45S3,10,60));
s45S4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45S.S45S4,10,60));
s45Z1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45Z.S45Z1,10,60));
s45Z2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45Z.S45Z2,10,60));
s45Z3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45Z.S45Z3,10,60));
s45Z4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S45Z.S45Z4,10,60));
s48B1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S48B.S48B1,10,60));
s48B2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S48B.S48B2,10,60));
s48B3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S48B.S48B3,10,60));
s33TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S33,10,60));
s34TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S34,10,60));
s35TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S35,10,60));
s36TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S36,10,60));
s37TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S37,10,60));
s38TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S38,10,60));
s39TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S39,10,60));
s40TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S40,10,60));
s41TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S41,10,60));
s42TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S42,10,60));
s43TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S43,10,60));
s44TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S340.S44,10,60));
s53NRTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S53NR,10,60));
s53S1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S53S.S53S1,10,60));
s53S2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S53S.S53S2,10,60));
s53S3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S53S.S53S3,10,60));
s60P1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S60P.S60P1,10,60));
s60P2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S60P.S60P2,10,60));
s60P3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S60P.S60P3,10,60));
s61K1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S61K.S61K1,10,60));
s61K2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S61K.S61K2,10,60));
s62I1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S62I.S62I1,10,60));
s62I2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S62I.S62I2,10,60));
s62I3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S62I.S62I3,10,60));
s63S1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S63S.S63S1,10,60));
s63S2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S63S.S63S2,10,60));
s54NUOTextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S54NUO,10,60));
s54IKITextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S54IKI,10,60));
s60541TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6054.S60541,10,60));
s60542TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6054.S60542,10,60));
s60543TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6054.S60543,10,60));
s61541TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6154.S61541,10,60));
s61542TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6154.S61542,10,60));
s61543TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6154.S61543,10,60));
s62541TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S6254.S62541,10,60));
s62542TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S6254.S62542,10,60));
s62543TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S6254.S62543,10,60));
s63541TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6354.S63541,10,60));
s63542TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6354.S63542,10,60));
s63543TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S6354.S63543,10,60));
s54PM11TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM11.S54PM11,10,60));
s54PM31TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM11.S54PM31,10,60));
s54PM21TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM11.S54PM21,10,60));
s54PM22TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM11.S54PM22,10,60));
s54PM51TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM11.S54PM51,10,60));
s54PM12TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM12.S54PM12,10,60));
s54PM32TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM12.S54PM32,10,60));
s54PM52TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM12.S54PM52,10,60));
s54PM42TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM12.S54PM42,10,60));
s54PM21TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM21.S54PM21,10,60));
s54PM41TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM21.S54PM41,10,60));
s54PM23TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S54PM21.S54PM23,10,60));
s641TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S641,10,60));
s642TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S642,10,60));
s651TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S651,10,60));
s652TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S652,10,60));
s66TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S66,10,60));
s67TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S67,10,60));
// The block lambda sets Caption on the freshly built control before handing it to the Lazy. Every
// reader of S701TextBox therefore sees the caption already applied, and the caption is written
// only this once, not on each read.
s701TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => { var x = GetDocumentTextBox(
                        smgs.Header.S70.S701,10,60); x.Caption = "70 Suma"; return x; });
s702TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S70.S702,10,60));
// Same pattern as S701, but using the number builder: the caption "74" is set once on creation,
// and S742 to S745 below are created without any caption override.
s741TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => { var x = GetDocumentNumberTextBox(
                        smgs.Header.S74.S741,10,60); x.Caption = "74"; return x; });
s742TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentNumberTextBox(
                        smgs.Header.S74.S742,10,60));
s743TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentNumberTextBox(
                        smgs.Header.S74.S743,10,60));
s744TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentNumberTextBox(
                        smgs.Header.S74.S744,10,60));
s745TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentNumberTextBox(
                        smgs.Header.S74.S745,10,60));
s78TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentNumberTextBox(
                        smgs.Header.S78,10,60));
// The handler is attached inside the factory, so it exists only once S82TextBox has been read, and
// edits cannot reach S87Changed before that. The lambda captures smgs, so it reads the S82 value
// of the document given to the constructor.
s82TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => { var x = GetDocumentTextBox(
                        smgs.Header.S82,10,60); x.ValueChangedEvent += (s) => S87Changed(smgs.Header.S82.Value); return x; });
s91Z1TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z1,10,60));
s91Z2TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z2,10,60));
s91Z3TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z3,10,60));
s91Z4TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z4,10,60));
s91Z5TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z5,10,60));
s91Z6TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z6,10,60));
s91Z7TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z7,10,60));
s91Z8TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z8,10,60));
s91Z9TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentDisplayLengthTextBox(
                        smgs.Header.S91Z.S91Z9,10,60));
s871TextBox = new System.Lazy<Fendezo.Klevas.Core.Controls.IUiControl>(() => GetDocumentTextBox(
                        smgs.Header.S871,10,60));
}
}
        /// <summary>
        /// Receives the boxed S82 value and unboxes it to decimal, so a null value or a boxed type
        /// other than decimal makes the cast throw. For zero or a negative amount it empties S871
        /// and shows "0" in S82. For a positive amount such as 12.50, the number-to-text generator
        /// writes that amount in Money mode into S871.
        /// </summary>
        void S87Changed(object sender)
        {
            // Money mode is used for every positive amount, and Generate below is also always
            // called with false as its third argument.
            var mode = Fendezo.Klevas.Core.Utilities.NumberToTextMode.Money;
            // A generator is requested from the factory with the fixed key "LT" on every call;
            // nothing is cached between value changes.
            var nt = Fendezo.Klevas.Core.Utilities.NumberToText.Factory("LT");

            // Exactly 0 takes this branch too, so S871 is emptied rather than given a spelled-out
            // zero. For example, -5 lands here and S82 is reset to "0".
            if ((decimal)sender <= 0)
            {
                S871TextBox.Text = "";
                // Replacing S82's text turns a zero or negative entry into "0" on screen.
                // UpdateControl runs on S82 only in this branch, since the positive branch leaves
                // S82 unchanged.
                S82TextBox.Text = "0";
                S82TextBox.UpdateControl();
            }
            else
                S871TextBox.Text = nt.Generate((decimal)sender, mode, false);
            // Runs after both branches, so S871 is refreshed whether it was just cleared or just
            // filled.
            S871TextBox.UpdateControl();
        }
        /// <summary>
        /// Calls the four-argument GetDocumentDisplayLengthTextBox overload with 10, the caller's
        /// wigth and null. Unlike the properties, it builds a new control on every call and keeps
        /// no reference to it, so repeated calls for one data source return separate controls.
        /// </summary>
        public Klevas.Core.Controls.IUiControl GetGoodsTextBox(Muitine.Core.Document.IDocument dataSources, int wigth)
        {
            Fendezo.Klevas.Core.Controls.IUiControl ui = GetDocumentDisplayLengthTextBox(dataSources, 10, wigth, null);
            return ui;
        }
        /// <summary>
        /// Inherited elements are refreshed first, then S01PControls and S05PControls in that
        /// order. Reading those two properties creates the groups if they do not exist yet, so the
        /// first refresh always builds both groups.
        /// </summary>
        public override void UpdateScreenElements()
        {
            base.UpdateScreenElements();
            // The company groups are refreshed by calling their own UpdateScreenElements, so any
            // group added later needs its own call here.
            S01PControls.UpdateScreenElements();
            S05PControls.UpdateScreenElements();
        }
}
}
#pragma warning restore 1591
