namespace PELSALIA.Millennium
{
    /// <summary>
    /// The state the setup is being created at 
    /// </summary>
    /// <remarks>
    /// It is needed for display purposes of the widget. When create is called the first state the setup is in is the "create" phase where you enter a movie type.
    /// Once movie type is acquired you move on to the "init" phase which just displays all of the basic fields for selections before choosing a specific march type.
    /// Once march type is acquired you move on to the "deploy" phase which displays all of each march action types selection fields.
    /// </remarks>
    public enum MarchSetupState
    {
        /// <summary>
        /// The setup is in the creation phase
        /// </summary>
        Create,

        /// <summary>
        /// The setup is in the Initialize phase displaying all of the basic field selections
        /// </summary>
        Init,

        /// <summary>
        /// The setup is in the Deploy phase displaying all march action types selection fields
        /// </summary>
        Deploy
    }
}
