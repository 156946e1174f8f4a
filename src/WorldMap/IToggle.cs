namespace WorldMap
{
    /// <summary>
    /// A member of a toggle group: ToggleMemberController calls Selected on the chosen one and
    /// UnSelected on the others.
    /// </summary>
    public interface IToggle
    {
        void Selected();

        void UnSelected();
    }
}
