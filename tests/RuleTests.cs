/*
 * Checks rules that need no open form: which action type a button's ACTIONSET selects, how
 * VBActionCollection stores tables, and that ButtonInfoCollection skips separators. Reading
 * Host.Icons still runs Host's static constructor, so the shared frame is up before these tests
 * run.
 */
using System.Collections;
using UFIDA.U8.Portal.Proxy;
using UFIDA.U8.Portal.Proxy.Actions;
using UFIDA.U8.Portal.Proxy.editors;
using UFIDA.U8.Portal.Proxy.MagicLibrary;
using UFIDA.U8.Portal.Proxy.supports;
using UFIDA.U8.Portal.Proxy.UFPortalProxy;
using Xunit;

namespace Tests
{
    public class RuleTests
    {
        /// <summary>
        /// The cases show that the set name is matched in any case ("icommon" gives CommonAction),
        /// that it can follow other keys in the tag, and that an unknown set falls back to the
        /// plain VBAction.
        /// </summary>
        [Theory]
        [InlineData("ACTIONSET=IEdit", typeof(EditAction))]
        [InlineData("actionset=icommon", typeof(CommonAction))]
        [InlineData("TOOLBARTYPE=PortalToolbar&&&ACTIONSET=ISearch", typeof(SearchAction))]
        [InlineData("ACTIONSET=IDeal", typeof(DealAction))]
        [InlineData("ACTIONSET=Other", typeof(VBAction))]
        public void ActionController_GroupsAButtonByItsActionSetInAnyCase(string tag, System.Type actionType)
        {
            Portal.ICONS_PATH = Host.Icons;
            ButtonInfo button = new ButtonInfoClass { ID = "b", Tag = tag, Image = "add", Index = 4 };

            VBAction action = (VBAction)new ActionController(new VBFormInput()).GetAction(new ButtonInfoWrap(button));

            Assert.IsType(actionType, action);
            // The button's Index carries over to the action unchanged.
            Assert.Equal(4, action.Index);
        }

        [Fact]
        public void ActionController_WithoutAButton_GivesNoAction_AndFromAButtonCommand_AnActionWithoutASubject()
        {
            Portal.ICONS_PATH = Host.Icons;
            ButtonInfo button = new ButtonInfoClass { ID = "b", Caption = "B", Tooltip = "B", Tag = "ACTIONSET=IEdit", Image = "add" };

            Assert.Null(new ActionController(new VBFormInput()).GetAction(null));
            // A null button gives no action. An action built from a BacchusButtonCommand whose
            // subject is null has a null ToolbarSubject.
            Assert.Null(((VBAction)new ActionController(new BacchusButtonCommand(button, 0, null)).GetAction(new ButtonInfoWrap(button))).ToolbarSubject);
        }

        [Fact]
        public void VBActionCollection_AddsToAnInputsTable_AndReplacesAWholeTable()
        {
            VBFormInput input = new VBFormInput();
            VBActionCollection actions = new VBActionCollection();

            actions.Add(input, "a", 1);
            actions.Add(input, "b", 2);
            Assert.Equal(2, actions[input].Count);
            // A repeated key throws ArgumentException, as Hashtable.Add does.
            Assert.Throws<System.ArgumentException>(() => actions.Add(input, "a", 3));

            // Adding a whole Hashtable replaces the input's table, so "a" and "b" are gone and
            // only "c" remains.
            actions.Add(input, new Hashtable { { "c", 3 } });
            Assert.Equal(new[] { "c" }, actions[input].Keys);
        }

        [Fact]
        public void ButtonInfoCollection_DropsSeparators()
        {
            // Of three entries the middle one is a separator, so the collection counts 2.
            ButtonInfos buttons = new ButtonInfos(new ButtonInfoClass { Key = "a" }, new ButtonInfoClass { Style = ToolButtonSyle.Separator }, new ButtonInfoClass { Key = "b" });

            Assert.Equal(2, new ButtonInfoCollection(buttons).Count);
        }
    }
}
