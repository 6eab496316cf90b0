// Namespaces of the server libraries the updater names in its usings; none of their types is
// used here.
namespace Fendezo.Muitine.Server.UserService { }
namespace Fendezo.Muitine.WindowsEssentialComponents { }
namespace Fendezo.Muitine.DRAVARIOExistingItems.DravarioExistingItems { }
