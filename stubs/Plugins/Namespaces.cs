// Stands in for the plug-in namespaces the scripts import but use nothing from: an ad network, a connect helper,
// PoolManager, Mad Level Manager and its common library, a PvP kit, an in-app payment plug-in, an admin kit.
namespace ADSNetwork { }
namespace ConnectSDKHelper { }
namespace PathologicalGames { }
namespace MadLevelManager { }
namespace MadCommons { }
namespace Mp.Pvp { }
namespace PaymentIAPPlugin { }
namespace Administrator { }
