// Stand-in for the Boo.Lang library that some scripts import: nothing in it is called, so the
// namespace only has to exist in the game's own assembly.
namespace Boo.Lang { }
