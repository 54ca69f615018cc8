// Stand-in for the host's GrResources bitmap resource ids, which the host's icon service
// (DialogFrameworkServices.Instance.GetDormerioIcon) turns into images. The real numbers come from the
// host's resource header and are not known here: these are distinct placeholder numbers.
public static class GrResources
{
    public const int NEM_IDB_WND_AUSCH = 30001;
    public const int ELSATRA_IDB_BTNBAR_SNOWWHITE_ADD = 30002;
    public const int NEM_IDB_KON_LOESCH = 30003;
    public const int NEM_IDB_EDIT = 30004;
    public const int NEM_IDB_SCHNITT = 30005;
    public const int NEM_IDB_WIN_TB = 30006;
    public const int NEM_IDB_WIN_TB_GROUND_PLAN = 30007;
    public const int NEM_IDB_WIN_TB_NORTH = 30008;
    public const int NEM_IDB_WIN_TB_SOUTH = 30009;
    public const int NEM_IDB_WIN_TB_EAST = 30010;
    public const int NEM_IDB_WIN_TB_WEST = 30011;
    public const int NEM_IDB_WIN_TB_NORTH_EAST = 30012;
    public const int NEM_IDB_WIN_TB_NORTH_WEST = 30013;
    public const int NEM_IDB_WIN_TB_SOUTH_WEST = 30014;
    public const int NEM_IDB_WIN_TB_SOUTH_EAST = 30015;
    public const int NEM_IDB_WRAUF = 30016;
    public const int NEM_IDB_BILDAUS = 30017;
    public const int NEM_IDB_WRREF = 30018;
    public const int NEM_IDB_WBMO = 30019;
    public const int NEM_IDB_FLY_MODE = 30020;
    public const int NEM_IDB_BDRF = 30021;
    public const int NEM_IDB_BDWF = 30022;
    public const int NEM_IDB_WPARA = 30023;
    public const int NEM_IDB_PERSPECTIVE_BUTTON_ON_OFF = 30024;
    public const int NEM_IDB_LM_ISOLATE_VIEW = 30025;
    public const int NEM_IDB_WRSL = 30026;
    public const int NEM_IDB_SWITOF = 30027;
    public const int NEM_IDB_SWITON = 30028;
    public const int NEM_IDB_LM_BIDREH = 30029;
    public const int NEM_IDB_PAL_ROLL_LEFT = 30030;
    public const int NEM_IDB_PAL_ROLL_RIGHT = 30031;
    public const int NEM_IDB_LM_AKT = 30032;
}
