// Stand-ins for outside namespaces the scripts import and use nothing from.
namespace com.ootii.Messages { }
namespace WelvaRo { }
