// Stand-ins for the Facebook and Firebase SDKs, which can't be had here: ConfigManager only imports these
// namespaces and calls nothing in them.
namespace Facebook.Unity { }
namespace Firebase.Database { }
namespace Firebase.Analytics { }
