/*
 * Holds shared constants as compile-time values: two port numbers, seven command strings and six
 * bar layout integers.
 */
namespace Client
{
    public class AmidaConst
    {
        public const int CONNECT_PORT = 64840;
        /// <summary>
        /// ACCEPT_PORT is exactly one above CONNECT_PORT, 64841 against 64840.
        /// </summary>
        public const int ACCEPT_PORT = 64841;

        /// <summary>
        /// Each command string equals its constant's name after the COMMAND_ prefix.
        /// </summary>
        public const string COMMAND_LOTS = "LOTS";
        public const string COMMAND_SELECT = "SELECT";
        public const string COMMAND_RESULT = "RESULT";
        public const string COMMAND_CONINFO = "CONINFO";
        public const string COMMAND_ENTRY = "ENTRY";
        public const string COMMAND_EVENT = "EVENT";
        public const string COMMAND_RESULTALL = "RESULTALL";

        public const int BAR_START_X = 20;
        public const int BAR_INTERVAL_X = 30;
        public const int BAR_START_Y = 30;
        /// <summary>
        /// BAR_END_Y minus BAR_START_Y gives a vertical span of 355.
        /// </summary>
        public const int BAR_END_Y = 385;
        public const int BAR_INTERVAL_Y = 10;
        public const int HBAR_COUNT = 33;
    }
}
