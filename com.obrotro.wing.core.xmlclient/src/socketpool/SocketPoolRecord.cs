/*
 * Holds one key's pooled and in-use socket counts and the running sums that SocketPoolManager
 * averages; all start at zero.
 */
namespace com.obrotro.wing.core.xmlclient.socketpool
{
    public class SocketPoolRecord
    {
        public int @out;
        public int pooled;
        public int accum_out;
        public double accum_ratio;
        public int passCount;

        public SocketPoolRecord()
        {
            @out = 0;
            pooled = 0;
            accum_out = 0;
            accum_ratio = 0;
            passCount = 0;
        }
    }
}
