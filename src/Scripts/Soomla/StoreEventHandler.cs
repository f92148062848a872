/*
 * Subscribes handlers to the store library's static events. A market purchase and any currency
 * balance change refresh the values shown by the main GUI. Purchase start, cancel and success are
 * logged for debugging, and unexpected errors are logged with their code. The remaining handlers
 * do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

using Soomla.Store;

namespace Soomla.Store.Asset
{
    public class StoreEventHandler
    {
        
        /// <summary>
        /// Each new instance adds another full set of subscriptions and none is removed here, so
        /// two instances would refresh the GUI twice for every event.
        /// </summary>
        public StoreEventHandler()
        {
            StoreEvents.OnMarketPurchase 			+= onMarketPurchase;
            StoreEvents.OnMarketRefund 				+= onMarketRefund;
            StoreEvents.OnItemPurchased 			+= onItemPurchased;
            StoreEvents.OnGoodEquipped 				+= onGoodEquipped;
            StoreEvents.OnGoodUnEquipped 			+= onGoodUnequipped;
            StoreEvents.OnGoodUpgrade 				+= onGoodUpgrade;
            StoreEvents.OnBillingSupported 			+= onBillingSupported;
            StoreEvents.OnBillingNotSupported 		+= onBillingNotSupported;
            StoreEvents.OnMarketPurchaseStarted 	+= onMarketPurchaseStarted;
            StoreEvents.OnItemPurchaseStarted 		+= onItemPurchaseStarted;
            StoreEvents.OnCurrencyBalanceChanged 	+= onCurrencyBalanceChanged;
            StoreEvents.OnGoodBalanceChanged 		+= onGoodBalanceChanged;
            StoreEvents.OnMarketPurchaseCancelled 	+= onMarketPurchaseCancelled;
            StoreEvents.OnRestoreTransactionsStarted+= onRestoreTransactionsStarted;
            StoreEvents.OnRestoreTransactionsFinished+= onRestoreTransactionsFinished;
            StoreEvents.OnSoomlaStoreInitialized	+= onSoomlaStoreInitialized;
            StoreEvents.OnUnexpectedStoreError 		+= onUnexpectedStoreError;
            StoreEvents.OnIabServiceStarted 		+= onIabServiceStarted;
            StoreEvents.OnIabServiceStopped 		+= onIabServiceStopped;
        }

        public void onUnexpectedStoreError(int errorCode){
            Soomla.SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
        }
        
        /// <summary>
        /// The refresh goes through EventsActivity, so its Main_GUI must exist by the time a
        /// purchase completes.
        /// </summary>
        public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
			EventsActivity.getInstance().Main_GUI.UpdateValues();

			Soomla.SoomlaUtils.LogDebug("compra", "Compra exitosa, termina la espera.");
        }

        public void onMarketRefund(PurchasableVirtualItem pvi) {
        }

        public void onItemPurchased(PurchasableVirtualItem pvi, string payload) {
        }

        public void onGoodEquipped(EquippableVG good) {
        }

        public void onGoodUnequipped(EquippableVG good) {
        }

        public void onGoodUpgrade(VirtualGood good, UpgradeVG currentUpgrade) {
        }

        public void onBillingSupported() {
            
        }

        public void onBillingNotSupported() {
            
        }

        public void onMarketPurchaseStarted(Soomla.Store.PurchasableVirtualItem pvi) {
            Soomla.SoomlaUtils.LogDebug("compra", "Empieza la compra, ahora a esperar.");
        }

        public void onItemPurchaseStarted(Soomla.Store.PurchasableVirtualItem pvi) {
            
        }

        public void onMarketPurchaseCancelled(Soomla.Store.PurchasableVirtualItem pvi){
            Soomla.SoomlaUtils.LogDebug("compra", "Compra cancelada, termina la espera.");
        }

        /// <summary>
        /// Runs on every currency balance change; balance and amountAdded are not used, since
        /// UpdateValues rereads the values itself.
        /// </summary>
        public void onCurrencyBalanceChanged(Soomla.Store.VirtualCurrency virtualCurrency, int balance, int amountAdded) {
			EventsActivity.getInstance().Main_GUI.UpdateValues();
        }

        public void onGoodBalanceChanged(Soomla.Store.VirtualGood good, int balance, int amountAdded) {
            
        }

        public void onRestoreTransactionsStarted(){
        }

        public void onRestoreTransactionsFinished(bool success){
        }

        public void onSoomlaStoreInitialized(){
        }
        
        public void onIabServiceStarted(){
            
        }
        
        public void onIabServiceStopped(){
            
        }


    }
}
