/*
 * Uses items through number keys: key N uses inventory slot N-1, so key 4 spends the clock in slot
 * 3 and key 1 empties slot 0, while key 4 on the now empty slot leaves the timer as it was.
 */
using System.Linq;
using Xunit;

public class InputTests : SceneTest
{
    [Fact]
    public void ANumberKeyUsesTheItemInItsSlot()
    {
        Give(ItemUseType.Explosion);
        Give(ItemUseType.Redbull);
        Give(ItemUseType.LuckyMedicine);
        Give(ItemUseType.Clock);
        StartRound();
        Do("key 4");
        Game.Wait(MainScene.FrameSeconds);
        Assert.True(Scene.Inventory[3].IsEmpty);
        Assert.Equal("69", Ui.txtTime.text);

        Do("key 4", "key 1");
        Game.Wait(MainScene.FrameSeconds);
        Assert.Equal("69", Ui.txtTime.text);
        Assert.Equal(new[] { true, false, false, true }, Scene.Inventory.Select(slot => slot.IsEmpty));
    }
}
