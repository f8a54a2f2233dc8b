/*
 * Mutable holder for one image row: integer id, raw bytes and name; Data stays null until
 * assigned.
 */
namespace Net2Sync {
public class ImageRecord {
  private int id;
  private byte[] data;
  private string name;

  public int Id {
    get { return id; }
    set { id = value; }
  }

  public byte[] Data {
    get { return data; }
    set { data = value; }
  }

  public string Name {
    get { return name; }
    set { name = value; }
  }

  public ImageRecord() {
  }
}
}
