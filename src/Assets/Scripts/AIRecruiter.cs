/*
 * Runs a scripted recruiter chat on a UI canvas as a fixed tree of prompts, each with three canned
 * replies. Start builds the tree, makes a greeting node current and hooks the submit button to
 * RespondToUser. Each submit matches the typed text against the current node's replies, moves to
 * the linked child and redraws the prompt through DisplayCurrentNode. When no reply matches, or
 * the matched reply has no child, the chat closes: the canvas is hidden and game time resumes,
 * undoing the pause set by playerMovement's collision handler.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class AIRecruiter : MonoBehaviour
{
    /// <summary>
    /// Read only on submit, and lowercased before matching, so letter case never affects which
    /// reply is chosen.
    /// </summary>
    public TMP_InputField userInputField; 
    /// <summary>
    /// Shows either the current node's prompt with its reply list or the closing message.
    /// </summary>
    public TMP_Text aiOutputField;        
    public Button submitButton;            
    /// <summary>
    /// Its GameObject, not just the Canvas component, is switched off when the chat ends.
    /// </summary>
    public Canvas AIScreen;

    // Represents a node in the dialogue tree
    private class DialogueNode
    {
        public string Message { get; }
        public List<string> Options { get; }
        /// <summary>
        /// Indexed in parallel with Options, so NextNodes[i] follows reply i; a shorter list or a
        /// null entry means reply i ends the chat.
        /// </summary>
        public List<DialogueNode> NextNodes { get; }

        public DialogueNode(string message, List<string> options)
        {
            Message = message;
            Options = options;
            // Starts empty, so any node that never gets children added is a leaf where every reply
            // closes the chat.
            NextNodes = new List<DialogueNode>();
        }
    }

    /// <summary>
    /// The node whose prompt is on screen; only RespondToUser moves it, and only downward.
    /// </summary>
    private DialogueNode currentNode;

    void Start()
    {
        submitButton.onClick.AddListener(RespondToUser);

        // Dialogue tree setup
        var experienceNode = new DialogueNode("Can you specify your years of experience and in which domain?", new List<string>
        {
            "I have 5 years of experience in IT.",
            "I'm a recent graduate.",
            "I've worked in multiple domains."
        });

        var salaryNode = new DialogueNode("Our company offers competitive salaries. Are you looking for a specific range?", new List<string>
        {
            "I'm expecting above $70k.",
            "I'm flexible with the salary.",
            "Can you provide more details on benefits?"
        });

        var positionNode = new DialogueNode("We have multiple positions open. Which specific role are you interested in?", new List<string>
        {
            "I'm interested in a software developer role.",
            "Do you have any managerial positions?",
            "I'm looking for a design role."
        });

        var benefitsNode = new DialogueNode("We offer health insurance, paid time off, and a flexible work schedule. Anything specific you'd like to know?", new List<string>
        {
            "Tell me more about health insurance.",
            "How many days of paid time off?",
            "Can I work remotely?"
        });

        // Further nodes for deeper details
        var healthInsuranceNode = new DialogueNode("Our health insurance covers medical, dental, and vision. We also have wellness programs.", new List<string>
        {
            "That sounds great!",
            "Do you cover family members?",
            "What's the premium?"
        });

        var ptoNode = new DialogueNode("Employees receive 20 days of paid time off annually, excluding national holidays.", new List<string>
        {
            "That's generous.",
            "Can I roll over unused days?",
            "Is there a probation period before I can use it?"
        });

        var remoteNode = new DialogueNode("Yes, we offer flexible remote work options. Most roles allow for a hybrid model.", new List<string>
        {
            "That's what I was looking for!",
            "How often do I need to be in the office?",
            "Do you provide equipment for remote work?"
        });

        var devRoleNode = new DialogueNode("Our software developer roles focus on both frontend and backend development. We use a variety of technologies.", new List<string>
        {
            "I'm proficient in frontend.",
            "I specialize in backend.",
            "Do you use Python?"
        });

        var managerRoleNode = new DialogueNode("Yes, we have managerial positions in various departments. Are you looking for a specific department?", new List<string>
        {
            "I'm looking for IT management.",
            "How about sales?",
            "I have experience in HR management."
        });

        var designRoleNode = new DialogueNode("We have roles in graphic design, UX/UI, and product design. Which area are you interested in?", new List<string>
        {
            "I'm a graphic designer.",
            "I specialize in UX/UI.",
            "Tell me more about product design."
        });

        var productDesignNode = new DialogueNode("Product designers at our company work closely with developers and product managers to create user-centric designs.", new List<string>
        {
            "That's my area of expertise!",
            "Do I need to know any specific tools?",
            "How big is the design team?"
        });

        // Build the tree structure
        salaryNode.NextNodes.AddRange(new List<DialogueNode> { null, null, benefitsNode });

        benefitsNode.NextNodes.AddRange(new List<DialogueNode> { healthInsuranceNode, ptoNode, remoteNode });

        positionNode.NextNodes.AddRange(new List<DialogueNode> { devRoleNode, managerRoleNode, designRoleNode });

        designRoleNode.NextNodes.AddRange(new List<DialogueNode> { null, null, productDesignNode }); // Only the product design option has a follow-up

        // Initial setup of the dialogue tree
        currentNode = new DialogueNode("Hello! How can I assist you today?", new List<string>
        {
            "Tell me about the experience required.",
            "How much is the salary?",
            "What positions are available?"
        });

        // Links the greeting's three replies to the three topic nodes; experienceNode never gets
        // children, so any reply to it ends the chat.
        currentNode.NextNodes.AddRange(new List<DialogueNode> { experienceNode, salaryNode, positionNode });

        DisplayCurrentNode();
    }

    // Respond to user based on the tree structure
    void RespondToUser()
    {
        string input = userInputField.text.ToLower();

        // Determine response
        for (int i = 0; i < currentNode.Options.Count; i++)
        {
            // Matching is substring containment, so the input must hold a whole reply: typing "ok,
            // how much is the salary? thanks" at the greeting contains reply 1 and moves to
            // salaryNode. The first reply in list order that matches wins.
            if (input.Contains(currentNode.Options[i].ToLower()))
            {
                // No follow-up for this option: end the conversation
                if (i >= currentNode.NextNodes.Count || currentNode.NextNodes[i] == null)
                    break;

                // Navigate to the next node
                switch (i)
                {
                    // Picks the child at the matched index; the three cases cover every reply,
                    // since every node here has exactly three.
                    case 0:
                        currentNode = currentNode.NextNodes[0];
                        break;
                    case 1:
                        currentNode = currentNode.NextNodes[1];
                        break;
                    case 2:
                        currentNode = currentNode.NextNodes[2];
                        break;
                }

                // Returning here means the closing code below runs only on no match or a dead-end
                // reply.
                DisplayCurrentNode();
                return;
            }
        }

        // Default response if no match
        aiOutputField.text = "I'm sorry, we've run out of time. Feel free to reach out.";
        // Hiding the canvas and setting timeScale back to 1 resumes play; currentNode is not
        // reset, so the chat stays where it ended.
        AIScreen.gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    void DisplayCurrentNode()
    {
        // For the greeting this gives its message, a blank line, "Options:", then the three
        // replies one per line.
        aiOutputField.text = currentNode.Message + "\n\nOptions:\n" + string.Join("\n", currentNode.Options);
    }
}
