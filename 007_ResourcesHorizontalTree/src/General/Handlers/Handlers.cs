namespace Resources.HorizontalTree.General.Handlers
{
    // NodeParts/PartLinksImage.cs imports this namespace but uses none of its members.
}
