/*
 * Implements IParser and has no members beyond an empty public constructor.
 */
namespace FenveLia.FA1010.Updater.Parser
{
    class MotParser : IParser
    {
        public MotParser()
        {
        }
    }
}
