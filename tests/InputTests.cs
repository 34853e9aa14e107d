using Xunit;

public class InputTests : SceneTest
{
    [Fact]
    public void ANumberKeyUsesTheItemInItsSlot()
    {
        Give(ItemUseType.Clock);
        StartRound();
        Do("key 1");
        Game.Wait(1f / 60);
        Assert.True(Scene.Inventory[0].IsEmpty);
        Assert.Equal("69", Ui.txtTime.text);

        Do("key 1", "key 4");
        Game.Wait(1f / 60);
        Assert.Equal("69", Ui.txtTime.text);
    }
}
