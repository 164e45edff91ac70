/*
 * Packs a flat list of WeProgramInfo into rows of two, each row a WeGameItem showing one pair, so
 * the row count is half the item count rounded up. BindData rebuilds the pairs from scratch each
 * time and must run before the count is read.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WinFrmTalk.Controls.CustomControls;
using WinFrmTalk.WeGame;
using WinFrmTalk.WeGame.model;

namespace WinFrmTalk.View.list
{
    public class WeGameAdapter: IBaseAdapter
    {
        List<WeProgramInfo[]> datas;

        public override int GetItemCount()
        {
           
            return datas.Count;
        }

        
        public void BindData(List<WeProgramInfo> data)
        {
            datas = new List<WeProgramInfo[]>();
            // The loop runs Count/2+1 times to catch an odd last item: 5 items give (0,1), (2,3)
            // and a single (4), 4 items reach the else branch on the third pass and stop, and an
            // empty list stops at once with zero rows.
            for (int i = 0; i < data.Count/2+1; i++)
            {
                var first = 2 * i;
                var sencond = 2 * i + 1;
                if (data.Count-1>=sencond)
                {
                    var item = new WeProgramInfo[] {data[first],data[sencond]};
                    datas.Add(item);
                }
                else if (data.Count - 1 >= first)
                {
                    var item = new WeProgramInfo[] { data[first] };
                    datas.Add(item);
                }
                else
                {
                    return;
                }
            }
        }

        public override Control OnCreateControl(int index)
        {
            var ItemData = datas[index];
            var item = new WeGameItem();
            item.ItemData = ItemData;
            return item;
        }

        public override int OnMeasureHeight(int index)
        {
            return 60;
        }

        public override void RemoveData(int index)
        {
        }

    }
}
