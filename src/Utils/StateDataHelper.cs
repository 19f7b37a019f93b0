using HP.OCF.StateData;

namespace BRALABEX.Utils
{
    /// <summary>
    /// Holds the state-data handler of the current run, shared by the steps.
    /// </summary>
    public static class StateDataHelper
    {
        public static StateDataHandler StateDataHandlerObject { get; set; }
    }
}
