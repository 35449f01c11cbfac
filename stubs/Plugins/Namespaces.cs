// Stand-in for the AdColony plug-in's zone type, and the Prime31 and Tapjoy namespaces the scripts import.
public enum ADCVideoZoneType { None, Interstitial, Rewarded }

// A namespace shows across assemblies only when it holds a type.
namespace Prime31 { class Namespace { } }

namespace TapjoyUnity { class Namespace { } }
