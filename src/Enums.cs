// The states and styles the bosses and enemies switch on. IDLE and NONE come first: a hit sets
// a boss's animator State to 0 (IDLE).
public enum STAGE1 { IDLE, ATTCK }
public enum STAGE2 { IDLE, ATTCK, HIT, DIE }
public enum STAGE3 { IDLE, ATTCK, DIE }
public enum STAGE4 { IDLE, HALF, BLUE1, BLUE2, RED1, DIVE, DIE }

public enum MOVESTYLE { NORMAL, DASH, CURVE, ZIG }
public enum ACTTKSTYLE { NONE, SHOT }
public enum MISSLIETYPE { A_TYPE, B_TYPE, C_TYPE }
public enum SPECIALSTYLE { NONE, DIVISION }
