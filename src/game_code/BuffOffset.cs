/*
 * Internal integer codes for buff attach points: head, foot and bottom.
 */
namespace Battle
{
    internal class BuffOffset
    {
        public const int BUFF_OFFSET_HEAD = 1;

        public const int BUFF_OFFSET_FOOT = 2;

        public const int BUFF_OFFSET_BOTTOM = 3;
    }
}
