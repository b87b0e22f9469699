// Stand-in for the Google Play Games plug-in, a sign-in service (not rebuilt): the namespace alone,
// which GooglePlaySignIn names in a using; the sign-in goes through Social.localUser.
namespace GooglePlayGames { }
