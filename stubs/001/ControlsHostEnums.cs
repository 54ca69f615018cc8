// Stand-ins for host enums that 001's controls pass to the host: the states of the element preview
// (the animation states, rotating and mirroring the preview, form one contiguous range from
// ROTATE_LEFT to MIRROR_Y), and the output kind of the host's number formatter.
public enum PreviewAnimation
{
    NONE,
    ROTATE_LEFT,
    ROTATE_RIGHT,
    ROTATE_UP,
    ROTATE_DOWN,
    MIRROR_X,
    MIRROR_Y
}

public enum eOutputFormat
{
    eOTManager
}
