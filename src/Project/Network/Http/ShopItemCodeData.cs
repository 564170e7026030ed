/*
 * Handles the shop item code data through CTProtocolBase by supplying its hooks. These hooks
 * report whether the data is already loaded, read and save the data as bytes through DM.Inst, and
 * extract it from a JSON string. The header ID is fixed in the constructor rather than at send
 * time.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Network.Http {
    [AddComponentMenu("Project/Network/Http/Protocol/ShopItemCodeData")]
    public class ShopItemCodeData : CTProtocolBase {

        public ShopItemCodeData() {
            m_HeaderID = (int)PROTOCOL_IN_GAME.S2C_SHOP_ITEM_CODEDATA;
        }

        protected override bool IsLoadCodeData {
            get { return DM.CodeDataExtractor.IsShopItemDataLoad; }
        }

        protected override Dictionary<string, object> MakeSendingPacket() {
            return new Dictionary<string, object>{ { PROTOCOLID_KEYSTRING, m_HeaderID } };
        }

        protected override byte[] ReadCodeData() {
            return DM.Inst.ReadShopItemCodeData();
        }

        protected override void SaveCodeData(byte[] codeData) {
            DM.Inst.SaveShopItemCodeData(codeData);
        }

        protected override void ExtractCodeData(string jsonStr) {
            DM.CodeDataExtractor.ExtractShopItemData(jsonStr);
        }
    }

}
