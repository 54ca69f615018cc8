namespace ObvoNia.MVVM.Input
{
    /// <summary>
    /// Specifies the keys of a keyboard independent of WPF (the values are the same as WPF's).
    /// </summary>
    public enum Key
    {
        None = 0,
        Back = 2,
        Tab = 3,
        Enter = 6,
        Escape = 13,
        Space = 18,
        PageUp = 19,
        PageDown = 20,
        End = 21,
        Home = 22,
        Left = 23,
        Up = 24,
        Right = 25,
        Down = 26,
        Insert = 31,
        Delete = 32,
        D0 = 34, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 44, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        F1 = 90, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12
    }
}
