namespace _490final
{
    /// <summary>
    /// The various results one can get from a single tap.
    /// </summary>
    enum TapResult
    {
        /// <summary>
        /// tappedNothing is first, so it is the default value.
        /// </summary>
        tappedNothing,
        addComponent,
        closedMenu,
        toggleSpawner,
        removeComponent,
        spinLeft,
        spinRight,
        zoom,
        goStop
    }
}
