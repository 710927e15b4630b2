/*
 * Static helpers that sort jobs, items and furniture into a fixed number of sublists by their
 * data, and build name-to-index dictionaries. Callers rely on each sublist's position to know what
 * it holds.
 */
using System.Collections.Generic;

namespace LifeSim
{
	public class ListSorters
	{
		// Count determines list count
		public static List <List<Job>> SplitJobs (List <Job> jobs)
		{
			List <List <Job>> final = new List <List <Job>> ();
			for (int l = 0; l < 3; l ++)
			{
				final.Add (new List <Job> ());
			}
			// Only jobs with an empty majorName are placed. The tiers are expReq under 250, 250 up
			// to under 500, and 500 or more, so an expReq of 300 goes to index 1.
			for (int j = 0; j < jobs.Count; j ++)
			{
				if (jobs [j].data.schoolReq.majorName == string.Empty && jobs [j].data.expReq < 250)
				{
					final [0].Add (jobs [j]);
				}
				if (jobs [j].data.schoolReq.majorName == string.Empty && jobs [j].data.expReq >= 250 && jobs [j].data.expReq < 500)
				{
					final [1].Add (jobs [j]);
				}
				if (jobs [j].data.schoolReq.majorName == string.Empty && jobs [j].data.expReq >= 500)
				{
					final [2].Add (jobs [j]);
				}
			}
			return final;
		}

		// Count determines list count
		public static List <List<Item>> SplitItems (List <Item> items)
		{
			List <List<Item>> final = new List <List<Item>> ();
			for (int i = 0; i < 4; i ++)
			{
				final.Add (new List <Item> ());
			}
			// Food goes to index 0, Book to 1 and Luxury to 2. This loop adds nothing to index 3,
			// and items of any other type are left out.
			for (int x = 0; x < items.Count; x ++)
			{
				if (items [x].data.type == ItemData.Type.Food)
				{
					final [0].Add (items [x]);
				}
				if (items [x].data.type == ItemData.Type.Book)
				{
					final [1].Add (items [x]);
				}
				if (items [x].data.type == ItemData.Type.Luxury)
				{
					final [2].Add (items [x]);
				}
			}
			return final;
		}

		/// <summary>
		/// Keeps jobs whose majorName exactly equals subject, in their original order.
		/// </summary>
		public static List <Job> SubjectJobs (List <Job> jobs, string subject)
		{
			List <Job> subjectJobs = new List <Job> ();
			for (int s = 0; s < jobs.Count; s ++)
			{
				if (jobs [s].data.schoolReq.majorName == subject)
				{
					subjectJobs.Add (jobs [s]);
				}
			}
			return subjectJobs;
		}

		// Count determines list count
		public static List <List <Job>> DegreeJobs (List <Job> jobs)
		{
			List <List <Job>> final = new List <List <Job>> ();
			final.Add (new List <Job> ());
			final.Add (new List <Job> ());
			// Index 0 gets jobs needing any major other than "CriminalJob" and index 1 gets
			// "CriminalJob" jobs. Jobs with an empty majorName go in neither list.
			for (int i = 0; i < jobs.Count; i ++)
			{
				if (jobs [i].data.schoolReq.majorName != string.Empty && jobs [i].data.schoolReq.majorName != "CriminalJob")
				{
					final [0].Add (jobs [i]);
				}
				if (jobs [i].data.schoolReq.majorName == "CriminalJob")
				{
					final [1].Add (jobs [i]);
				}
			}
			return final;
		}

		/// <summary>
		/// Maps each job's label to its position in the list. Dictionary.Add throws
		/// ArgumentException on a repeated label, and the same applies to the three dictionary
		/// builders below.
		/// </summary>
		public static Dictionary<string, int> GetJobDictionary (List <Job> jobs)
		{
			Dictionary <string, int> output = new Dictionary <string, int> ();
			for (int i = 0; i < jobs.Count; i ++)
			{
				output.Add (jobs [i].label, i);
			}
			return output;
		}

		public static Dictionary<string, int> GetItemDictionary (List <Item> items)
		{
			Dictionary <string, int> output = new Dictionary <string, int> ();
			for (int i = 0; i < items.Count; i ++)
			{
				output.Add (items [i].label, i);
			}
			return output;
		}

		public static Dictionary<string, int> GetMajorDictionary (List <Major> majors)
		{
			Dictionary <string, int> output = new Dictionary <string, int> ();
			for (int i = 0; i < majors.Count; i ++)
			{
				output.Add (majors [i].majorName, i);
			}
			return output;
		}

		public static Dictionary<string, int> GetFurnitureDictionary (List <Furniture> furniture)
		{
			Dictionary <string, int> output = new Dictionary <string, int> ();
			for (int i = 0; i < furniture.Count; i ++)
			{
				output.Add (furniture [i].furnitureName, i);
			}
			return output;
		}

		public static List <List <Furniture>> SplitFurniture (List <Furniture> masterList)
		{
			List <List <Furniture>> final = new List<List<Furniture>> ();
			final.Add (new List <Furniture> ());
			final.Add (new List <Furniture> ());
			// Each piece lands in exactly one list: luxury pieces at index 1, all others at index
			// 0.
			for (int i = 0; i < masterList.Count; i ++)
			{
				if (masterList [i].data.isLuxury)
					final [1].Add (masterList [i]);
				else
					final [0].Add (masterList [i]);
			}
			return final;
		}
	}
}
