// The game's own namespaces that its code names only in `using` lines and that hold no type.
namespace AppliDataList.MasterTable.BattleEffectAppliMaster { }
namespace BattleTest.BattleSetUtil { }
namespace LandScape { }
namespace MasterDataTable { }
namespace Wizard.Battle.Command.Holder { }
namespace Wizard.Battle.State { }
namespace Wizard.Extension { }
namespace Wizard.Script { }
namespace Wizard.Battle.View.Message { }
