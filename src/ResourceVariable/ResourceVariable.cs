namespace ResourceVariable
{
    // Exists only so that GameObjectTag's "using ResourceVariable;" names a real namespace.
    internal static class ResourceVariable
    {
    }
}
