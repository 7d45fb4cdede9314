/*
 * The outcome of a request: none, timed out, succeeded or socket error.
 */
namespace FenveLia.FA1010.Updater
{
    enum ResponseState
    {
        None,
        TimeOut,
        Success,
        SocketError,
    }
}
