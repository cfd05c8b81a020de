namespace GDS
{
}
