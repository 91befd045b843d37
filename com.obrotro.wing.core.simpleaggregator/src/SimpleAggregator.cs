/*
 * Merges the resources of several providers into one query result. findResources asks each
 * provider in list order and collects their resources. It keeps either the first of each distinct
 * resource or, when duplicate suppression is on, the first of each UniqueResourceComparer key.
 * Provider failures do not stop the loop: an IO failure marks the result temporarily partial, and
 * an access-token failure is rethrown or skipped depending on the multi-farm authentication mode
 * and the provider's position. Both settings are read inside the loop, so set them before calling
 * findResources.
 */
using System;
using System.Collections;
using System.ComponentModel;
namespace com.obrotro.wing.core.simpleaggregator
{
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/obrotro/wing/core/Aggregator;")]
    public class SimpleAggregator : com.obrotro.wing.core.Aggregator
    {
	
		private const System.String DESCRIPTION = "Simple Aggregator";
		
        /// <summary>
        /// Providers in query order, never null after construction; the constructor stores the
        /// caller's list reference, so getSources and getChildComponents see later changes made to
        /// that list.
        /// </summary>
        private java.util.List providers;
		/// <summary>
		/// Position in providers of the primary farm, compared with the loop counter when the mode
		/// is PRIMARY.
		/// </summary>
		private int PrimaryFarm;
        private com.obrotro.wing.types.MultiFarmAuthMode mfAuthenticationMode;
		/// <summary>
		/// When true, duplicates are detected by UniqueResourceComparer keys rather than by the
		/// resources' own equality.
		/// </summary>
		private bool suppressDuplicateResources;

        ////
        // Source list argument cannot be null
        // 
        public SimpleAggregator(java.util.List providers)
		{
            if (providers == null)
            {
                throw new java.lang.IllegalArgumentException("SimpleAggregator:SimpleAggregator" + " providers param cannot be null");
            }
            this.providers = providers;
        }
		
		////
        // @see com.obrotro.wing.core.Aggregator#getSources()
        // 
		
        public virtual java.util.List getSources()
        {
            return providers;
        }
		
		////
		// @see com.obrotro.wing.core.Aggregator#findResources(query, context)
		// 
		[com.ms.vjsharp.cor.JavaThrownExceptions("2;com/obrotro/wing/AccessTokenException;com/obrotro/wing/SourceIOException;")]
								 public virtual com.obrotro.wing.core.QueryResult findResources(com.obrotro.wing.core.Query query, com.obrotro.wing.core.Context env)
		{
		    java.util.Iterator srcEnum = providers.iterator();
			// Holds either Resource objects or UniqueResourceComparer keys, depending on
			// suppressDuplicateResources; rlist keeps the accepted resources in first-seen order.
			java.util.Set resourceMap = new java.util.HashSet();
		    java.util.ArrayList rlist = new java.util.ArrayList();
		    // First SourceIOException seen, kept as the cause of the final
		    // SourceUnavailableException.
		    com.obrotro.wing.SourceIOException thrEx = null;
		    com.obrotro.wing.core.QueryStatus minStatus = null;
		    // flags indicating how to collect the results
			bool allOK = true;
		    bool noXMLService = true;
		    bool foundSource = false;
		    // Zero-based position of the current provider, compared with PrimaryFarm.
		    int farmIndex = 0;
			com.obrotro.wing.core.Provider provider = null;
			
		    while (srcEnum.hasNext())
		    {
				provider = (com.obrotro.wing.core.Provider) srcEnum.next();
		        // A provider answering NOT_APPLICABLE leaves this FULL, so it still takes part in
		        // the minStatus choice below.
		        com.obrotro.wing.core.QueryStatus status = com.obrotro.wing.core.QueryStatus.FULL;
		        try
		        {
		            com.obrotro.wing.core.QueryResult result = provider.findResources(query, env);
		            // ignore the result if the status is NOT_APPLICABLE
		            if (result.getStatus() != com.obrotro.wing.core.QueryStatus.NOT_APPLICABLE)
		            {
		                for (int i = 0; i < result.getResources().Length; i++)
		                {
		                    com.obrotro.wing.core.Resource res = result.getResources()[i];
                            if (suppressDuplicateResources)
		                    {
		                        // A resource with no id attribute throws RuntimeException here,
		                        // which neither catch below handles, so the whole query fails.
		                        UniqueResourceComparer key = new UniqueResourceComparer(this, res);
		                        if (!resourceMap.contains(key))
		                        {
									rlist.add(res);
									resourceMap.add(key);
								}
		                    }
		                    else
		                    {
		                        // Without suppression, duplicates are judged by Resource's own
		                        // equality and hash.
		                        if (!resourceMap.contains(res))
		                        {
		                            resourceMap.add(res);

		                            rlist.add(res);
		                        }
		                    }
		                }
		                
		                status = result.getStatus();
		                noXMLService = false;
		                allOK = false;
		                foundSource = true;
		            }
		        }
		        catch (com.obrotro.wing.SourceIOException e)
		        {
		            if (thrEx == null)
		            {
		                thrEx = e;
		            }
		            // aggregator always declares one of the query results to have PARTIAL_TEMPORARY
		            // status if any provider threw an IO exception. This takes precedence over any other
		            // query status. Temporary unavailability for one reason or another can then be
		            // notified to application
		            status = com.obrotro.wing.core.QueryStatus.PARTIAL_TEMPORARY;
		            foundSource = true;
		            // Example: a SourceUnavailableException keeps this true, but any other
		            // SourceIOException turns it false for the rest of the loop.
		            noXMLService = noXMLService && (e is com.obrotro.wing.SourceUnavailableException);
		        }
		        catch (com.obrotro.wing.AccessTokenException)
		        {
		            foundSource = true;
		            // Rethrows unless the mode is ANY, or the mode is PRIMARY and this provider is
		            // not the primary farm; with PRIMARY and PrimaryFarm 0, a failure at index 2
		            // is skipped while one at index 0 ends the query. Any other mode always
		            // rethrows.
		            if (!(mfAuthenticationMode == com.obrotro.wing.types.MultiFarmAuthMode.ANY || (mfAuthenticationMode == com.obrotro.wing.types.MultiFarmAuthMode.PRIMARY && farmIndex != PrimaryFarm)))
		            {
		                throw;
		            }
		        }
		        // Keeps the status of highest precedence seen so far; the first provider's status
		        // seeds it.
		        if (minStatus == null || status.isHigherPrecedenceThan(minStatus))
		        {
		            minStatus = status;
		        }
		        ++farmIndex;
		    }

            // With no providers, minStatus stays null and the result is empty; if every provider
            // answered NOT_APPLICABLE, foundSource is false, nothing is thrown and the result is
            // empty with FULL status.
            com.obrotro.wing.util.PerfTimer.record("SimpleAggregator(Complete)");
		    // No applicable result arrived, and the only failures were SourceUnavailableExceptions
		    // or skipped token failures; the first IO error becomes the cause.
		    if (noXMLService && foundSource)
		    {
		        throw new com.obrotro.wing.SourceUnavailableException("No providers returned a result", thrEx);
		    }
		    
		    // Same case of no applicable result, but some other SourceIOException occurred.
		    if (allOK && foundSource)
		    {
		        throw new com.obrotro.wing.SourceIOException("No XML services available.");
		    }
		    
		    ////
		    // In its current usage, status means liveness of a result 
		    // No commitment is made on the ordering of the resources array.
		    // 
		    return new com.obrotro.wing.core.QueryResult((com.obrotro.wing.core.Resource[]) rlist.toArray(new com.obrotro.wing.core.Resource[0]), minStatus);
        }
        
		////
        // Simple implementation of the Component interface
        // 
        public virtual System.String getComponentDescription()
        {
            return DESCRIPTION;
        }
		
        public virtual int getComponentVersionMajor()
        {
			return 3;
        }
		
        public virtual int getComponentVersionMinor()
        {
			return 3;
        }
		
        public virtual long getComponentRevision()
        {
            return 0;
        }
		
        public virtual System.String getComponentVendor()
        {
            return "Obrotro Systems Inc.";
        }
		
        public virtual com.obrotro.wing.Component[] getChildComponents()
        {
			// Builds a new array from providers on each call.
			return (com.obrotro.wing.core.Provider[])providers.toArray(new com.obrotro.wing.core.Provider[0]);
        }
		
        ////
        // Dispose of any active components & storage associated with this class
        // Should be called before destroying the object itself
        // 
        public virtual void dispose()
        {
        }
		
        public virtual com.obrotro.wing.types.MultiFarmAuthMode getMultiFarmAuthenticationMode()
        {
            return mfAuthenticationMode;
        }
		
        public virtual void  setMultiFarmAuthenticationMode(com.obrotro.wing.types.MultiFarmAuthMode mfAuthMode)
        {
            mfAuthenticationMode = mfAuthMode;
        }

        public virtual void setSuppressDuplicateResources(bool value)
		{
			suppressDuplicateResources = value;
		}
		
		public virtual bool getSuppressDuplicateResources()
		{
		    return suppressDuplicateResources;
		}

        /// <summary>
        /// Shallow copy: the clone shares the providers list with this aggregator.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227077), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        override public System.String ToString()
        {
            // Type name, '@', and the hash code in hexadecimal.
            return GetType().FullName + '@' + GetHashCode().ToString("x");

        }

        /// <summary>
        /// Duplicate-detection key for one resource, built at construction from its id, display
        /// path, display name and folder flag.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(34),com.ms.vjsharp.cor.InnerAttribute()]
        private class UniqueResourceComparer
        {
		    [com.ms.vjsharp.cor.JavaFlags(32770)] [EditorBrowsable(EditorBrowsableState.Never)] 
		    private SimpleAggregator outerInstance;

            [com.ms.vjsharp.cor.JavaFlags(0)]
            public System.String id;

            [com.ms.vjsharp.cor.JavaFlags(0)]
            public System.String path;

            [com.ms.vjsharp.cor.JavaFlags(0)]
            public System.String displayName;

            [com.ms.vjsharp.cor.JavaFlags(0)]
            public bool isFolder;

		    public UniqueResourceComparer(SimpleAggregator enclosingInstance, com.obrotro.wing.core.Resource resource)
		    {
			    InitBlock(enclosingInstance);
		        id = resource.getAttributeString("Obrotro.Id");
		        if (id == null)
		        {
		            throw new java.lang.RuntimeException("Resource with no " + "Obrotro.Id" + " attribute");
		        }
		        path = resource.getAttributeString("Obrotro.DisplayPath");
		        displayName = resource.getAttributeString("Obrotro.DisplayName");
		        System.String resType = resource.getAttributeString("Obrotro.ResourceType");
		        System.String temp_isFolder;
		        // Yields the text "True" or "False", so the check below reduces to resType equal
		        // to "Obrotro.Folder".
		        temp_isFolder = "" + (resType != null && resType.Equals("Obrotro.Folder"));
		        isFolder = temp_isFolder != null && (temp_isFolder.ToLower().Equals("true") || temp_isFolder.Equals("1"));
		    }
		
            /// <summary>
            /// Two non-folder resources that both have a path match on path and display name even
            /// if their ids differ; otherwise ids decide, so a folder and a file with the same path
            /// differ unless their ids are equal.
            /// </summary>
            public override System.Boolean Equals(System.Object ob)
		    {
		        if (!(ob is UniqueResourceComparer)) return false;
		        UniqueResourceComparer p = (UniqueResourceComparer) ob;
		        if (path != null && p.path != null && !isFolder && !p.isFolder)
		        {
		            return com.obrotro.wing.util.Strings.equals(path, p.path)
		                    && com.obrotro.wing.util.Strings.equals(displayName, p.displayName);
		        }
		        else
		        {
		            return id.Equals(p.id);
		        }
		    }
		
            /// <summary>
            /// Hashes the display name for a non-folder with a path and a non-empty name, otherwise
            /// the id.
            /// </summary>
            public override int GetHashCode()
		    {
		        System.String key = id;
		        if (path != null && !isFolder && displayName != null && displayName.Length > 0)
		        {
		            key = displayName;
		        }
		        return key.GetHashCode();
		    }
            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            override public System.String ToString()
            {
                return GetType().FullName + '@' + GetHashCode().ToString("x");

            }
		    private void  InitBlock(SimpleAggregator enclosingInstance)
		    {
			    this.outerInstance = enclosingInstance;
		    }

            [com.ms.vjsharp.cor.JavaFlags(4227077), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public new virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
        }
    }
}
