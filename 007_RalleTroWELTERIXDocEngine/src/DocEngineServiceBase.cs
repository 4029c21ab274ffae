/*
 * Gives document-template services a meta-info provider, fetched on first use, and a fixed
 * preparation sequence. Prepare calls BeforePrepare, LoadMetaInfo, SetPrepared and
 * OnPrepareCompleted in that order. Subclasses override these hooks, which do nothing by default.
 */
namespace RalleTro.WELTERIX.DocEngine
{
    /// <summary>
	/// Базовый класс для реализации сервисов, связанных с 
	/// обработкой шаблонов документов.
	/// </summary>
	public abstract class DocEngineServiceBase
	{
	    private IMetaInfoProvider _metaInfoProvider;
        private bool _prepared;

        private IMetaInfoProvider GetMetaInfoProvider()
        {
            return MetaInfoProviderFactory.GetInstance().GetProvider();
        }

        protected IMetaInfoProvider MetaInfoProvider
        {
            get
            {
                // Fetched from the factory singleton on first access, then reused by this service
                // instance.
                if (_metaInfoProvider == null)
                {
                    _metaInfoProvider = GetMetaInfoProvider();
                }
                return _metaInfoProvider;
            }
        }

        protected virtual void SetPrepared()
        {
            _prepared = true;
        }

	    protected bool Prepared
	    {
		    get { return _prepared; }    
	    }  
		  
        protected void Prepare(string templateHandle)
        {
            BeforePrepare();
            LoadMetaInfo(templateHandle);
            // The flag is set only after LoadMetaInfo returns. If LoadMetaInfo throws, Prepared
            // stays false and OnPrepareCompleted is skipped.
            SetPrepared();
            OnPrepareCompleted();
        }

        protected virtual void BeforePrepare()
        { }

        protected virtual void LoadMetaInfo(string templateHandle)
        { }

        protected virtual void OnPrepareCompleted()
        { }
	}
}
