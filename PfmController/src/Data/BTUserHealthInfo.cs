/*
 * Holds the user data that handleCmdSetUserInfo passes to SetUserInfoServlet. Every field starts
 * with a default, so the handler has values to pass before the app sets any. Only Name checks its
 * input.
 */
namespace PfmController.Data {
    public class BTUserHealthInfo {
        string name = "U";
        int sex = 0;
        long birth = 611856000;
        int height = 175;
        int weight = 60;

        public string Name {
            get {
                return name;
            }
            set {
                // Null becomes "U", so Name is never null; the other setters accept any value.
                name = (value == null) ? "U" : value;
            }
        }
        public int Sex {
            get {
                return sex;
            }
            set {
                sex = value;
            }
        }

        public long Birth {
            get {
                return birth;
            }
            set {
                birth = value;
            }
        }
        public int Height {
            get {
                return height;
            }
            set {
                height = value;
            }
        }
        public int Weight {
            get {
                return weight;
            }
            set {
                weight = value;
            }
        }
    }
}
