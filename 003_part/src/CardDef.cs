public class CardDef
{
}
