// Stand-in for the namespace of the Off Screen Indicator asset, which ChildBehaviourAi imports
// and uses nothing of.
namespace PixelPlay.OffScreenIndicator { class Placeholder { } }
