// The game's own namespaces that the first commit names only in `using` lines and that hold no type.
namespace AppliDataList.MasterTable.BattleEffectAppliMaster { }
namespace BattleTest { }
namespace BattleTest.BattleSetUtil { }
namespace LandScape { }
namespace MasterDataTable { }
