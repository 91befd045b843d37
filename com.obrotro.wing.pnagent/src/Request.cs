/*
 * Common base of the enumeration, launch, reconnect and desktop control requests, giving each a
 * RequestContext.
 */
namespace com.obrotro.wing.pnagent {
    
    
    [com.ms.vjsharp.cor.JavaInterface()]
    public interface Request {
        
        RequestContext getContext();
    }
}
