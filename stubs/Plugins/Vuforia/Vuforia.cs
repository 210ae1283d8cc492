// Stand-in for the Vuforia AR library's namespace; the AR scan issue fills in the members the scan scripts call.
namespace Vuforia { }
