// Stand-in for the localization asset: the scripts name its namespace and call nothing in it.
namespace SmartLocalization { }
