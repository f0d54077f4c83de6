/*
 * Two store event types. Each has a parameterless constructor that passes a null sender to the
 * SoomlaEvent base.
 */
namespace Soomla.Store
{
	public class RestoreTransactionsStartedEvent : SoomlaEvent {		public RestoreTransactionsStartedEvent() : this(null) {}		public RestoreTransactionsStartedEvent(object sender) : base(sender) {}	}
	public class SoomlaStoreInitializedEvent : SoomlaEvent { 
	public SoomlaStoreInitializedEvent() : this(null) {}		public SoomlaStoreInitializedEvent(object sender) : base(sender) {}	
	}
}
