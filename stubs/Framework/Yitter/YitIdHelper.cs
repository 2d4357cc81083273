// Stand-in for Yitter.IdGenerator: unique, increasing 64-bit ids from the clock (milliseconds since
// 2020) and a per-millisecond sequence.
namespace Yitter.IdGenerator;

public static class YitIdHelper
{
    private static readonly DateTime Epoch = new(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static readonly object Gate = new();
    private static long _last;

    public static long NextId()
    {
        lock (Gate)
        {
            var id = (long)(DateTime.UtcNow - Epoch).TotalMilliseconds << 12;
            _last = id > _last ? id : _last + 1;
            return _last;
        }
    }
}
