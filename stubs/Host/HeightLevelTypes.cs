// Stand-in for the host's height and level settings types that the height dialogs exchange with the
// level controls: how a height depends on a level, how it is measured, the chimney kind, and which
// native height dialog opens.
public enum LevelDependencyEnum
{
    Fixed,
    BottomReference,
    TopReference,
    CustomBottom,
    CustomTop,
    Height
}

public enum HeightMeasureMethodEnum
{
    Parallel
}

public enum KniestKamin
{
    Normal
}

public enum HeightDialogId
{
    Default,
    Dialog_1_28_MT_Skeleton_Horizontal,
    Dialog_5_22_MT_Skeleton_Slope
}
