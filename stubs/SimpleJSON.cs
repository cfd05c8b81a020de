// Stand-in for the SimpleJSON library: CanisterHolder imports the namespace and uses nothing in it.
namespace SimpleJSON
{
}
