/*
 * Builds a battle condition from JSON data and leaves all parsing to the base class.
 */
using UnityEngine;
using LitJson;
using MasterDataTable;
using System.Security.Cryptography;
using Wizard;
using UnityEngine.Networking;
using Wizard.Battle;

namespace Wizard.Battle.Recovery
{
    public class ResultConditionInfo : BattleConditionInfo
    {
        /// <summary>
        /// Passes false as the second argument of the base constructor.
        /// </summary>
        public ResultConditionInfo(JsonData jsonData) : base(jsonData, false)
        {
        }
    }
}
