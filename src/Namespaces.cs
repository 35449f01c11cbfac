// The game's own namespaces that GamePlay.Collisions.cs imports; nothing it uses lives in them.
namespace Assets.Scripts.Frogger { }
namespace Assets.Scripts.Frogger.Admin { }
namespace Assets.Scripts.Frogger.Frogger_SDK { }
namespace Assets.Scripts.Frogger.Data_Model.Player { }
namespace Assets.Scripts.Frogger.Data_Model.App_Settings { }
namespace Assets.Scripts.Frogger.Data_Model.Event_Message { }
namespace Assets.Scripts.Frogger.Data_Model.Frog { }
namespace Assets.Scripts.Frogger.Monetization { }
