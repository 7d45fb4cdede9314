/*
 * A marker interface with no members, implemented by HexParser, MotParser and PofParser.
 */
namespace FenveLia.FA1010.Updater.Parser
{
    interface IParser
    {
    }

}
