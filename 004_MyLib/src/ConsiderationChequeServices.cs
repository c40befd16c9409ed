namespace MyLib
{
}
