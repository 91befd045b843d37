namespace com.obrotro.wing.core.cachingprovider
{
    using System;
    using AccessTokenException = com.obrotro.wing.AccessTokenException;
    using Component = com.obrotro.wing.Component;
    using Context = com.obrotro.wing.Context;
    using Resource = com.obrotro.wing.Resource;
    using ResourceShield = com.obrotro.wing.ResourceShield;
    using PerfTimer = com.obrotro.wing.util.PerfTimer;
    using SourceIOException = com.obrotro.wing.SourceIOException;
    using HashMap = java.util.HashMap;
    using Map = java.util.Map;

    /* Template for CachingProvider
    * 
    * Created on March 21, 2002, 4:38 PM
    */
    /// <summary>  Caching Provider, which is a transformer that does the work of a cache in
    /// the middle of a provider chain.  This is implemented as a transformer.
    /// A Caching Provider is configured by specifying the cache type
    /// in which its entries are kept. <br>
    /// 
    /// see the discussion of cache data structures in <code>Cache</code> for more detail.
    /// </summary>
    public class CachingProvider : Transformer
    {
        
        /// <summary>  
        /// description of what the transformer does
        /// </summary>
        private const System.String DESCRIPTION = "Caching Transformer";
        
        
        /// <summary>
        /// Changing it through setSource also gives the instance a new cache id, so old entries are
        /// not reused.
        /// </summary>
        private Provider provider;
        
        /// <summary>
        /// Picks which per-user cache in the Context holds this provider's entries.
        /// </summary>
        private CacheType cacheType;
        
        /// <summary>  this is the key that refers to the cache within the (volatile) cache</summary>
        private System.String cacheId;
        
        /// <summary>  for unique cache Ids</summary>
        private static int instance = 0;
        
        /// <summary>  used in cache id generation</summary>
        private const System.String cacheIdPrefix = "CACHING_PROVIDER_INSTANCE: ";
        
        /// <summary>  Creates a new CachingProvider instance
        /// </summary>
        /// <param name="provider">please dont pass a null ptr
        /// </param>
        public CachingProvider(Provider provider, CacheType cacheType)
        {
            if (provider == null)
                throw new java.lang.IllegalArgumentException("CachingProvider ctor: provider cannot be null");
            if (cacheType == null)
                throw new java.lang.IllegalArgumentException("CachingProvider ctor: cacheType cannot be null");
            
            this.provider = provider;
            this.cacheType = cacheType;
            // Each instance gets its own id, for example "CACHING_PROVIDER_INSTANCE: 0" and then
            // "...: 1", so several caching providers sharing one user cache keep apart.
            this.cacheId = new System.Text.StringBuilder().Append(cacheIdPrefix).Append(getNextInstance()).ToString();
        }

        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
		/// <exception cref="com.obrotro.wing.AccessTokenException">
		/// </exception>
		/// <exception cref="com.obrotro.wing.SourceIOException">
        /// </exception>
        /// <throws>  AccessTokenException </throws>
        /// <throws>  SourceIOException </throws>
        /// <seealso cref="Provider.findResources">
        /// </seealso>
        public virtual QueryResult findResources(Query query, Context env)
        {
        
            // The cache lives in the user Context, so entries are per user and last as long as
            // that cache does.
            Map queryCache = getQueryCache(env);
        
            // The lookup depends on Query's equals and hash code; a query that compares equal gets
            // the stored result.
            QueryResult qr = (QueryResult) queryCache.get(query);
            PerfTimer.record("CacheProvider.findResources(Queried cache)");

            // A miss is filled from the source. Because only a null result counts as a miss, a
            // null from the source would be stored and fail below.
            if (qr == null)
            {
                qr = provider.findResources(query, env);
                PerfTimer.record("CacheProvider.findResources(CACHE MISS - Search done)");
                // The key is a copy, so later changes to the caller's Query do not change the
                // stored key.
                queryCache.put(new Query(query), qr);
                PerfTimer.record("CacheProvider.findResources(Cache updated)");
            }

            // Each call returns new ResourceShield wrappers around the cached resources, and a new
            // QueryResult, rather than the cached array itself.
            Resource[] trueInReality = new Resource[qr.getResources().Length];
            for (int i = 0; i < qr.getResources().Length; i++)
                trueInReality[i] = new ResourceShield(qr.getResources()[i]);
            PerfTimer.record("CacheProvider.findResources(Done)");
            return new QueryResult(trueInReality, qr.getStatus());
        }
        
        /// <summary>  
        /// helper method - returns the query cache for the user
        /// </summary>
        private Map getQueryCache(Context env)
        {
            // The user cache is used without a null check; a context without a cache of this type
            // throws here.
            Map cacheForUser = env.getCache(cacheType);

            Map cacheForProvider = (Map) cacheForUser.get(cacheId);
            // Created on first use per user, so the first query for a user always misses.
            if (cacheForProvider == null)
            {
                cacheForProvider = new HashMap();
                cacheForUser.put(cacheId, cacheForProvider);
            }
            
            return cacheForProvider;
        }
        
        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
        /// <returns> the source referenced by this Transformer
        /// </returns>
        /// <seealso cref="Transformer.getSource">
        /// </seealso>
        public virtual Provider getSource()
        {
            return provider;
        }
        
        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
        /// <seealso cref="Transformer.setSource">
        /// </seealso>
        public virtual void setSource(Provider value)
        {
            if (value == null)
                throw new java.lang.IllegalArgumentException("CachingProvider setSource cannot take a null provider");
            
            provider = value;
            // A new source gets a new id, so results cached from the old source are no longer
            // found.
            cacheId = new System.Text.StringBuilder().Append(cacheIdPrefix).Append(getNextInstance()).ToString();
        }
        
        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
        /// <returns> The description of this component
        /// </returns>
        public virtual System.String getComponentDescription()
        {
            return DESCRIPTION;
        }
        
        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
        /// <returns> A version number of he component.
        /// 
        /// </returns>
        /// <seealso cref="Component.getComponentVersionMajor">
        /// </seealso>
        public virtual int getComponentVersionMajor()
        {
            return 3;
        }
        
        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
        /// <returns> A version number of he component.
        /// 
        /// </returns>
        /// <seealso cref="Component.getComponentVersionMinor">
        /// </seealso>
        public virtual int getComponentVersionMinor()
        {
            return 3;
        }
        
        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
        /// <returns> A version number of he component.
        /// 
        /// </returns>
        /// <seealso cref="Component.getComponentRevision">
        /// </seealso>
        public virtual long getComponentRevision()
        {
            return 0;
        }
        
        /// <summary> the vendor
        /// 
        /// </summary>
        /// <returns> The vendor of this component.
        /// </returns>
        /// <seealso cref="Component.getComponentVendor">
        /// </seealso>
        public virtual System.String getComponentVendor()
        {
            return "Obrotro Systems Inc.";
        }
        
        /// <summary>  
        /// the children
        /// </summary>
        /// <returns> an array of child components.
        /// </returns>
        /// <seealso cref="Component.getChildComponents">
        /// </seealso>
        public virtual Component[] getChildComponents()
        {
            // The source provider is the only child.
            Component[] comp = new Component[1];
            comp[0] = provider;
            return comp;
        }
        
        /// <summary>  
        /// comment placed on the interface declaration
        /// 
        /// </summary>
        /// <seealso cref="Component.dispose">
        /// </seealso>
        public virtual void  dispose()
        {
            // we don't have any long-term state to dispose
        }
        
        /// <summary>
        /// Returns the current count and then adds one; the lock keeps two instances from getting
        /// the same id.
        /// </summary>
        private static System.String getNextInstance()
        {
            lock (typeof(CachingProvider))
            {
                System.String sRet = System.Convert.ToString(instance);
                instance++;
                return sRet;
            }
        }
    }
}
