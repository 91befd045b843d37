using com.obrotro.wi.install.cli;
using com.obrotro.wi.install.component;

namespace com.obrotro.wi.install.site
{
public class SiteProcessor {

    public System.String siteDefType;
    public SiteDefinition siteDef;

    public virtual void  setSiteDefType(System.String siteDefType) {
        this.siteDefType = siteDefType;
    }

    public virtual void  setSiteDef(SiteDefinition siteDef) {
        this.siteDef = siteDef;
    }

    /// <summary>*************************************************************
    /// 	Method called by process()
    /// 	Processes the PNA, WI and LID components, in that order.
    /// </summary>
    /// <param name="actEnv">   Current ActionEnvironment
    /// </param>
    /// <param name="pnaComponentProcessor"> The PNA component processor.
    /// </param>
    /// <param name="wiComponentProcessor"> The WI component processor.
    /// </param>
    /// <param name="lidComponentProcessor"> The LID component processor.
    /// </param>
    public virtual void  processComponents(ActionEnvironment actEnv, ComponentProcessor
        pnaComponentProcessor, ComponentProcessor wiComponentProcessor, ComponentProcessor
        lidComponentProcessor)  {
        // The order is fixed: PNA first, then WI, then LID.
        processComponent(actEnv, pnaComponentProcessor);
        processComponent(actEnv, wiComponentProcessor);
        processComponent(actEnv, lidComponentProcessor);
    }

    /// <summary>*************************************************************
    /// 	Method called by processComponents()
    /// </summary>
    /// <param name="actEnv"> Current ActionEnvironment
    /// </param>
    /// <param name="componentProcessor"> The component processor to run.
    /// </param>
    public virtual void  processComponent(ActionEnvironment actEnv, ComponentProcessor
        componentProcessor)  {
        // Will not process component unless field string is non-null
        // which indicates that it is part of the input
        System.String verifyField = componentProcessor.getFieldPrefix() + getVerifyFieldSuffix();
        // A null value means the component is not in the input, so it is skipped without error.
        if (siteDef.get(verifyField) != null)
            componentProcessor.process(actEnv, this);
    }

    /// <summary>
    /// Site definition type "c" checks the "Dest" field and every other type checks "Current". For
    /// example, a prefix "WI" gives "WIDest" or "WICurrent". A null siteDefType throws here.
    /// </summary>
    public virtual System.String getVerifyFieldSuffix() {
        if (siteDefType.Equals("c"))
            return "Dest";
        else
            return "Current";
    }

    /// <summary>*************************************************************
    /// 	Creates the PNA, WI and LID component processors and processes
    /// 	them by calling processComponents().
    /// </summary>
    /// <param name="actEnv">Stores the current actEnv.
    /// </param>
    public virtual void  process(ActionEnvironment actEnv)  {
        // The processors are built fresh for each call, from this site's type and definition.
        PNAComponentProcessor pnaComponentProcessor = new PNAComponentProcessor(
            siteDefType, siteDef);
        WIComponentProcessor wiComponentProcessor = new WIComponentProcessor(
            siteDefType, siteDef);
        LIDComponentProcessor lidComponentProcessor = new LIDComponentProcessor(
            siteDefType, siteDef);

        // Process the PNA, WI, and LID components.
        processComponents(actEnv, pnaComponentProcessor,
            wiComponentProcessor, lidComponentProcessor);
    }
}
}
