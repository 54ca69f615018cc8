// Stand-ins for host enums that 001's controls pass to the host: the states of the element preview, of
// which 001 names only the two ends of the contiguous range of animation states (rotating and mirroring
// the preview, from ROTATE_LEFT to MIRROR_Y; the host's states between them are not needed here), and the
// output kind of the host's number formatter.
public enum PreviewAnimation
{
    ROTATE_LEFT,
    MIRROR_Y
}

public enum eOutputFormat
{
    eOTManager
}
