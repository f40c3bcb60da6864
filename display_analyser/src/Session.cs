/*
 * Makes the base class reply available as a ReadResult with the same three fields.
 */
using display_analyser;

/// <summary>
/// clsComm under the names MainForm2 uses.
/// </summary>
public class Session : clsComm
{
    public struct ReadResult
    {
        public int Elapsed;
        public bool SyntaxError;
        public string Response;
    }

    /// <summary>
    /// Hides rather than overrides, so calls through a clsComm reference, as in Global.SendCommand,
    /// still get sCommResponse.
    /// </summary>
    public new ReadResult ReceiveData(int timeout, int startDelay, string endOfReply, bool keepEndOfReply)
    {
        sCommResponse response = base.ReceiveData(timeout, startDelay, endOfReply, keepEndOfReply);
        return new ReadResult { Elapsed = response.Elapsed, SyntaxError = response.SyntaxError, Response = response.Response };
    }
}
