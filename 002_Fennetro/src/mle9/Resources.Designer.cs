namespace mle9
{
}
