/*
 * Gives the whole service one shared tracer, which the static constructor looks up once by name;
 * the name is the common tracer prefix followed by the service name.
 */
namespace Obrotro.DeliveryServices.ProtocolTransition.Helpers
{
    using Obrotro.DeliveryServices.Diagnostics;

    public static class PTSTraceHelper
    {
        public static readonly string PTS_TRACER_NAME;
        private static readonly Tracer tracer;

        static PTSTraceHelper()
        {
            PTS_TRACER_NAME = TracerManager.OBROTRO_PREFIX + "ProtocolTransitionService";
            tracer = TracerManager.GetTracer(PTS_TRACER_NAME);
        }

        public static Tracer Tracer
        {
            get
            {
                return tracer;
            }
        }
    }
}
