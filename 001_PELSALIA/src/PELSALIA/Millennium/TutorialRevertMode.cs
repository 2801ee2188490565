namespace PELSALIA.Millennium
{
    /// <summary>
    /// Indicates when a Tutorial step or Instruction drafted will be reverted.
    /// </summary>
    [System.Flags]
    public enum TutorialRevertMode
    {
        /// <summary>
        /// Indicates a step reverted when the Instruction's UI has closed.
        /// </summary>
        DialogClose = 1,

        /// <summary>
        /// Indicates a step reverted when the last Instruction's UI has closed.
        /// </summary>
        ScreenClose = 2,

        /// <summary>
        /// Indicates a step reverted after an Instruction does it's new type of action and concluded.
        /// </summary>
        InstructionEnd = 4,

        /// <summary>
        /// Indicates a step reverted after it does it's new type of action and been realized.
        /// </summary>
        StepEnd = 8,

        /// <summary>
        /// Indicates a step reverted after all steps of it's group have been realized.
        /// </summary>
        StageEnd = 16,

        /// <summary>
        /// Indicates a step reverted after every Tutorial Group has been concluded.
        /// </summary>
        TutorialEnd = 32,

        /// <summary>
        /// Indicates a step reverted after tutorial has been concluded and the player has interacted with the Base Screen
        /// </summary>
        AfterUserIsPlaying = 64
    }
}
